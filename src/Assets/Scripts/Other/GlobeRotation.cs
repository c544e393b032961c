/*
 * Spins a globe while it is pressed. Mouse down plays the "Rotate" animation and the loop sound.
 * Mouse up returns to "Default" and stops the sound only when the globe is not inside a container,
 * so a globe released into a container keeps spinning.
 */
using UnityEngine;
namespace Zalmera
{
    public class GlobeRotation : MonoBehaviour
    {
        private PickController pc;
        public Animator rotation;
        bool isOn;
        public AudioController ac;
        public AudioClip loop;
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            pc.OnMouseUp += HandleMouseUp;
            if (loop != null)
            {
                // Without a loop clip ac stays null and both handlers skip all sound.
                ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1f, true, transform, true);
            }
            else {
                ac = null;
            }
        }

        void HandleMouseDown()
        {
            rotation.Play("Rotate"); if (ac != null)
            {
                if (!ac.IsPlaying)
                {
                    ac.Play();
                }
            }
        }

        void HandleMouseUp()
        {
            // A parent Container means the globe was dropped into a slot, so the rotation and
            // sound are left running.
            if (GetComponentInParent<Container>() == null)
            {
                rotation.Play("Default");
                if (ac != null)
                {
                    if (ac.IsPlaying)
                    {
                        ac.Stop();
                    }
                }
            }
        }

    }
}
