// Stand-in for Unity's UnityEngine.AudioClip (the engine is not available here): a named clip with
// a length and no samples. Missing sound is a blank clip.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }
}
