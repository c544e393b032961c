/*
 * Toggles a switch on each click. Each click inverts Darkness and every SpriteRenderer under this
 * object, flips isOn, starts or stops an optional looping sound, and plays an open or close sound.
 * If isTurnedOn is set, Start toggles once with no sound so the switch begins on.
 */
using UnityEngine;



namespace Zalmera
{
    [RequireComponent(typeof(PickController))]
    public class SwitchHandler : MonoBehaviour
    {
        public bool isTurnedOn;
        PickController pc;
        public bool isOn;
        public AudioClip openSound;
        public AudioClip closeSound;
        public AudioClip loop;
        public AudioController ac;

        public SpriteRenderer Darkness;

        void Start()
        {
            pc = GetComponent<PickController>();
            // isOn starts false, and each Switching call flips it.
            isOn = false;
            pc.OnMouseDown += HandleMouseDown;
            if (loop != null)
            {
                // The looping controller exists only when a loop clip is set; otherwise ac stays
                // null and the loop checks are skipped.
                ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop != null ? loop.name : "no sound", 1.0f, true, transform, true);
            }
            else
            {
                ac = null;
            }
            if (isTurnedOn)
            {
                Switching();
            }

        }

        void HandleMouseDown()
        {
            Switching();
            if (isOn)
            {
                if (ac != null)
                {
                    // Skips Play while the loop is already running.
                    if (ac.IsPlaying == false)
                    {
                        ac.Play();
                    }
                }
                // With no clip set, the name "no sound" is passed.
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, openSound != null ? openSound.name : "no sound", 1f, false, false, true, 0f, null, false);
            }
            else
            {
                if (ac != null)
                {
                    if (ac.IsPlaying == true)
                    {
                        ac.Stop();
                    }
                }
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, closeSound != null ? closeSound.name : "no sound", 1f, false, false, true, 0f, null, false);
            }
        }

        public void Switching()
        {
            if (Darkness != null)
            {
                Darkness.enabled = !Darkness.enabled;
            }

            // Includes inactive children and this object itself; each renderer is inverted, so
            // sprites that start in opposite enabled states swap places, and a Darkness found here
            // is flipped twice and ends unchanged.
            foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>(true))
            {
                r.enabled = !r.enabled;
            }
            isOn = !isOn;
        }
    }

}
