/*
 * Handles a handset whose talking sound is unmuted while it is dragged over a character's mask or
 * mouth. The sound is created, started and muted in Start. Hovering unmutes it once and tilts the
 * handset 90 degrees. A no-hit drag or a release mutes it and clears the hover flags. In a hand,
 * offsetRight or offsetLeft gives the position through x and y and the rotation through z.
 */
using UnityEngine;

namespace Zalmera
{
	public class Phone : MonoBehaviour 
	{
		public AudioClip phoneTalking;
		public Vector3 offsetLeft;
		public Vector3 offsetRight;
		PickController pc;
		AudioController ac;
		bool alreadyCalled;
		bool isOver;

		void Start ()
		{
			pc = GetComponent<PickController>();
			pc.OnWasAccepted += HandleWasAccepted;
			pc.OnWasRemoved += HandleWasRemoved;
			pc.OnMouseDragCollHit += HandleDragCollHit;
			pc.OnMouseDragNoCollHit += HandleNoDrag;
			pc.OnMouseUp += HandleMouseUp;
			ac  = SoundManager.Instance.Init (SoundManager.SoundType.Effect, phoneTalking? phoneTalking.name : "no sound", 1f, true, transform);
			ac.Play();
			ac.Mute = true;

		}
		void HandleMouseUp ()
		{
			ac.Mute = true;
			isOver = false;
			alreadyCalled = false;
			if (GetComponentInParent<Container>() == null) {
				print("itt");
				pc.transform.localEulerAngles = new Vector3(0,0,0);
			}
		}

		void HandleNoDrag ()
		{
			isOver = false;
			alreadyCalled = false;
			ac.Mute = true;
			pc.transform.localScale = Vector3.one;
			pc.transform.localEulerAngles = new Vector3(0,0,0);
		}

		void HandleDragCollHit (Container con)
		{
			if (con.tagName == TagName.CharMask || con.tagName == TagName.CharMouth) {
				isOver = true;
				// To the right of the face the handset flips with y scale -1, not x.
				if (transform.position.x < con.transform.position.x) {
					transform.localScale = Vector3.one;
				} else {
					transform.localScale = new Vector3 (1, -1, 1);
				}
			}
			if (isOver && !alreadyCalled) {
				// The tilt and unmute happen once per hover. HandleNoDrag resets alreadyCalled and
				// the rotation.
				pc.transform.localEulerAngles = new Vector3(0,0,90);
				alreadyCalled = true;
				ac.Mute = false;
			}
		}

		void HandleWasAccepted (Container con)
		{
			transform.localEulerAngles = Vector3.zero;
			if (con.tagName == TagName.CharHandR) {
				transform.localEulerAngles = new Vector3 (0, 0, offsetRight.z);
				transform.localPosition = new Vector3 (offsetRight.x, offsetRight.y, 0);
			} else if (con.tagName == TagName.CharHandL) {
				// The left hand also flips the handset vertically. HandleWasRemoved restores scale
				// 1 and local position zero.
				transform.localScale = new Vector3 (1, -1, 1);
				transform.localEulerAngles = new Vector3 (0, 0, offsetLeft.z);
				transform.localPosition = new Vector3 (offsetLeft.x, offsetLeft.y, 0);
			}
		}
		void HandleWasRemoved (Container con)
		{
			transform.localScale = new Vector3 (1, 1, 1);
			transform.localPosition = new Vector3 (0, 0, 0);
		}
	}
}
