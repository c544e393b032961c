// Stand-in for Unity's UnityEngine.ParticleSystem (the engine is not available here): state only,
// playing, paused or stopped, with its start colour.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool playOnAwake = true;
        bool playing;
        bool paused;

        internal override void EngineAwake()
        {
            playing = playOnAwake;
        }

        public bool isPlaying { get { return playing && !paused; } }

        public void Play()
        {
            playing = true;
            paused = false;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause()
        {
            paused = true;
        }

        public void Clear()
        {
        }
    }
}
