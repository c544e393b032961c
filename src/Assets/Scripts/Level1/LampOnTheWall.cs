/*
 * Toggles a wall lamp on each click of its PickController, playing the on or off sound and the
 * matching Animator state, with isOn flipped before the branch is chosen. lightsout flips the
 * lights renderer's visibility.
 */
using UnityEngine;

namespace Zalmera
{
	public class LampOnTheWall : MonoBehaviour
	{
		PickController pc;
        bool isOn;
        public SpriteRenderer lights;
        public AudioClip onSound, offSound;

		void Start ()
		{
			pc = GetComponent<PickController>();
			pc.OnMouseDown += HandleMouseDown;
		}

		void HandleMouseDown ()
		{
            isOn = !isOn;
            if (isOn)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, onSound ? onSound.name : "no sound");
                pc.GetComponent<Animator>().Play("On");
            }
            else {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, offSound ? offSound.name : "no sound");
                pc.GetComponent<Animator>().Play("Off");
            }
		}

        void lightsout() {
            lights.enabled = !lights.enabled;
        }
	}

}
