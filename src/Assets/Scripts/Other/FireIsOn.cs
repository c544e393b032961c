using UnityEngine;
namespace Zalmera
{
    public class FireIsOn : MonoBehaviour
    {
        public SpriteRenderer[] flames;
        public AudioClip loop;
        public bool isOn { set; get; }
        public bool isDoorClosed { set; get; }
        AudioController ac;
        // Use this for initialization
        void Start()
        {
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1f, true, transform, true);
        }

        public void StartFire()
        {
            isOn = true;
            foreach (SpriteRenderer sr in flames)
            {
                sr.enabled = true;
            }
            ac.Play();
        }

        public void StopFire()
        {
            isOn = false;
            foreach (SpriteRenderer sr in flames)
            {
                sr.enabled = false;
            }
            ac.Stop();
        }

        public void MutingSound()
        {
            ac.Volume = 0.3f;
        }

        public void UnMutingSound()
        {
            ac.Volume = 1f;
        }
    }
}
