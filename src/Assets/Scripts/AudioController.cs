using UnityEngine;

namespace Zalmera
{
    // One pooled sound slot of the SoundManager: plays its clip on the AudioSource it owns.
    public class AudioController : MonoBehaviour
    {
        AudioSource source;

        public bool Reuse { get; set; }
        public float Delay { get; set; }

        void Awake()
        {
            source = gameObject.AddComponent<AudioSource>();
            source.playOnAwake = false;
        }

        public AudioClip SoundClip
        {
            get { return source.clip; }
            set { source.clip = value; }
        }

        public bool Loop
        {
            get { return source.loop; }
            set { source.loop = value; }
        }

        public float Volume
        {
            get { return source.volume; }
            set { source.volume = value; }
        }

        public bool MakeIt3D
        {
            get { return source.spatialBlend == 1f; }
            set { source.spatialBlend = value ? 1f : 0f; }
        }

        // Muting stops what plays; unmuting resumes it.
        public bool Mute
        {
            get { return source.mute; }
            set
            {
                source.mute = value;
                if (value)
                    source.Pause();
                else
                    source.UnPause();
            }
        }

        public bool IsPlaying
        {
            get { return source.isPlaying; }
        }

        public void Play()
        {
            source.PlayDelayed(Delay);
            if (Mute)
                source.Pause();
        }

        public void Stop()
        {
            source.Stop();
        }
    }
}
