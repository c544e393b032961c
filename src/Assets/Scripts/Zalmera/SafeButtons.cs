/*
 * Counts clicks and plays a sound on each one. On exactly the third press it disables its own
 * collider and enables the safe's collider, handing control to SafeAndPicture, which resets
 * timesPressed when it closes.
 */
using UnityEngine;

namespace Zalmera{
public class SafeButtons : MonoBehaviour {

	public SafeAndPicture safe;
	public AudioClip buttons;

	PickController pc;
	public int timesPressed;
	// Use this for initialization
	void Start () {
		pc = GetComponent<PickController> ();
		pc.OnMouseDown += HandleMouseDown;
	}

	void HandleMouseDown ()
	{
		timesPressed++;
		SoundManager.Instance.Play (SoundManager.SoundType.Effect, buttons ? buttons.name : "no sound", 1f, false, false, true, 0, transform, true);
		if (timesPressed==3) {

			print ("itt");
			pc.GetComponent<BoxCollider2D> ().enabled = false;
			safe.GetComponent<BoxCollider2D> ().enabled = true;
		}
	}

}
}
