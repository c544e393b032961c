/*
 * Opens or closes a door on each click of its PickController. Each click plays the Open or Close
 * animator state and the matching clip, then raises OnOpen or OnClosed if anyone listens.
 */
using UnityEngine;

namespace Zalmera {

    [RequireComponent(typeof(PickController))]
	public class DoorHandeler : MonoBehaviour {

		PickController pc;
		Animator anim;
		public bool isOpen = false;

		public System.Action OnClosed;
		public System.Action OnOpen ;
		public AudioClip openSound;
		public AudioClip closeSound;

		void Start () 
		{
			pc = GetComponent<PickController> ();
			anim = GetComponent<Animator> (); 
			pc.OnMouseDown += HandleMouseDown;
		}

		public void HandleMouseDown()
		{				
			isOpen = !isOpen;
			if ( isOpen ) {
					anim.Play("Open");
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, openSound ? openSound.name : "no sound", 1, false, false);
				if ( OnOpen != null ) {
					OnOpen();
				}
			} else {
				anim.Play("Close");
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, closeSound ? closeSound.name : "no sound", 1, false, false);
				if ( OnClosed != null ) {
					OnClosed();
				}
			}
		}

		public void CloseDoor()
		{
			// Reuses the click toggle, so closing from code also plays the close animation, the
			// sound and OnClosed; does nothing when already closed.
			if ( isOpen ) HandleMouseDown();
		}
	}
}
