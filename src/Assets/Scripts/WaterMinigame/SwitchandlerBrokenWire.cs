/*
 * Toggles a switch by flipping every child SpriteRenderer, inactive ones included, and isOn, but
 * only while the linked wire is not broken. Each toggle plays the open or close sound for the new
 * state. Start calls the handler once, so an intact wire flips the inspector state and plays a
 * sound at load. For example, isOn false becomes true.
 */
using UnityEngine;

namespace Zalmera
{
    public class SwitchandlerBrokenWire : MonoBehaviour
    {
        public bool isOn;
        public AudioClip openSound;
        public AudioClip closeSound;
        PickController pc;
        public BreakingWire wire;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            HandleMouseDown();
        }

        void HandleMouseDown()
        {
            if (!wire.isBroken)
            {
                Switching();
                if (isOn)
                {
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, openSound ? openSound.name : "no sound");
                }
                else
                {
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, closeSound ? closeSound.name : "no sound");
                }
            }
        }

        public void Switching()
        {
            // Flipping each renderer assumes the on and off sprites start in opposite enabled
            // states, so they swap together.
            SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>(true);
            foreach (SpriteRenderer sr in spriteRenderers)
            {
                sr.enabled = !sr.enabled;
            }

            isOn = !isOn;
        }
    }
}
