/*
 * Clicks toggle the picture open or closed, playing the matching animation and sound. This works
 * with SafeButtons, which re-enables the picture's collider after three presses.
 */
using UnityEngine;
namespace Zalmera{
public class SafeAndPicture : MonoBehaviour {

	public SafeButtons buttons;
	public PickController door;
	public AudioClip openSound,closeSound;
	Animator anim;
	PickController pc;

	public bool isOpen;
	void Start(){
		pc = GetComponent<PickController> ();
		anim = GetComponent<Animator> ();
		pc.OnMouseDown += HandleMouseDown;

	}
	void HandleMouseDown ()
	{
		isOpen = !isOpen;
		if (isOpen) {
			anim.Play ("Open");
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, openSound ? openSound.name : "no sound", 1f, false, false, true, 0, null, false);
			// While the picture is open, the door cannot be clicked.
			door.GetComponent<BoxCollider2D> ().enabled = false;
		} else {
			anim.Play ("Close");
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, closeSound ? closeSound.name : "no sound", 1f, false, false, true, 0, null, false);
			// Closing locks the picture again and re-arms SafeButtons: its collider is enabled and
			// its count is reset to 0, so three new presses are needed before the picture
			// responds.
			pc.GetComponent<BoxCollider2D> ().enabled = false;

			buttons.GetComponent<BoxCollider2D> ().enabled = true;
			buttons.timesPressed = 0;
			door.GetComponent<BoxCollider2D> ().enabled = true;
		}
	}

}
}
