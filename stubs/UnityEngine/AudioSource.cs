// Stand-in for Unity's UnityEngine.AudioSource (the engine is not available here): state only;
// once played it is playing until its clip's length has passed (pauses not
// counted), unless it loops.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float volume = 1f;
        public float pitch = 1f;
        public float spatialBlend;
        bool playing;
        bool paused;
        float pausedAt;
        float startedAt;
        float delay;

        internal override void EngineAwake()
        {
            if (playOnAwake && clip != null)
                Play();
        }

        public bool isPlaying
        {
            get
            {
                if (!playing || paused)
                    return false;
                if (!loop && (clip == null || Time.time >= startedAt + delay + clip.length))
                    playing = false;
                return playing;
            }
        }

        public float time { get { return isPlaying ? (Time.time - startedAt - delay) : 0f; } }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            playing = true;
            paused = false;
            startedAt = Time.time;
            this.delay = delay;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause()
        {
            if (!paused)
                pausedAt = Time.time;
            paused = true;
        }

        public void UnPause()
        {
            if (paused)
                startedAt += Time.time - pausedAt;
            paused = false;
        }
    }
}
