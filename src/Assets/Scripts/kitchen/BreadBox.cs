/*
 * Toggles a bread box open and closed on each click of its PickController, flipping isOn and then
 * playing the matching sound and Open or Close animation.
 */
using UnityEngine;

namespace Zalmera
{
	public class BreadBox : MonoBehaviour
	{
		public AudioClip opening, closing;
		PickController pc;
		bool isOn;
		// Use this for initialization
		void Start ()
		{
			pc = GetComponent<PickController> ();
			pc.OnMouseDown += HandleOnMouseDown;
		}

		void HandleOnMouseDown ()
		{
			isOn = !isOn;
			if (isOn) {
				SoundManager.Instance.Play(SoundManager.SoundType.Effect, opening ? opening.name : "no sound");
				pc.GetComponent<Animator> ().Play ("Open");
			} else {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, closing ? closing.name : "no sound");
				pc.GetComponent<Animator> ().Play ("Close");

			}
		}
	}
}
