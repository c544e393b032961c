/*
 * Handles a phone whose voice sound is unmuted while it is dragged over a character's mask or
 * mouth. Start creates the AudioController, plays it and mutes it, so hovering only needs to
 * unmute. A drag with no hit or a release mutes it again and clears isOver and alreadyCalled. A
 * hand container applies that hand's inspector pose, and a handset socket mirrors the socket's x
 * flip.
 */
using UnityEngine;

namespace Zalmera
{
	public class ModernPhone : MonoBehaviour 
	{
		public AudioClip voicePhone;
		public Vector3 leftScale;
		public Vector3 rightScale;
		[Header("RightHand")]
		public Vector3 rightHandPosition;
		public Vector3 rightHandAngle;
		[Header("LeftHand")]
		public Vector3 leftHandPosition;
		public Vector3 leftHandAngle;
		PickController pc;
		AudioController ac;
		bool isOver;
		bool alreadyCalled;

		void Start ()
		{
			pc = GetComponent<PickController>();
			pc.OnWasAccepted += HandleAccepted;
			pc.OnWasRemoved += HandleRemoved;
			pc.OnMouseUp += HandleMouseUp;
			pc.OnMouseDragCollHit += HandleDragCollHit;
			pc.OnMouseDown += HandleMouseDown;
			pc.OnMouseDragNoCollHit += HandleNoCollHit;

			ac = SoundManager.Instance.Init (SoundManager.SoundType.Effect, voicePhone? voicePhone.name : "no sound", 1f, true, transform);
			ac.Play ();
			ac.Mute = true;

		}
		void HandleDragCollHit (Container con)
		{
			if (con.tagName == TagName.CharMask || con.tagName == TagName.CharMouth) {
				isOver = true;
				// When the phone is left of the face, it is mirrored with x scale -1; otherwise it
				// is shown unmirrored.
				if (transform.position.x < con.transform.position.x) {
					transform.localScale = new Vector3 (-1, 1, 1);
				} 
				else {
					transform.localScale = Vector3.one;
				}
			}
			// alreadyCalled limits unmuting to once per hover. HandleNoCollHit resets it.
			if (isOver && !alreadyCalled) {
				alreadyCalled = true;
				ac.Mute = false;
			}
		}

		void HandleNoCollHit ()
		{	
			alreadyCalled = false;
			isOver = false;
			ac.Mute = true;
		}

		void HandleMouseDown ()
		{
			pc.transform.localEulerAngles = Vector3.zero;
		}
		void HandleAccepted (Container con)
		{
			if (con.tagName == TagName.CharHandL) {
				pc.transform.localPosition = leftHandPosition;
				pc.transform.localEulerAngles = leftHandAngle;
				pc.transform.localScale = leftScale;
			}
			if (con.tagName == TagName.CharHandR) {
				pc.transform.localPosition = rightHandPosition;
				pc.transform.localEulerAngles = rightHandAngle;
				pc.transform.localScale = rightScale;
			}
			if (con.tagName == TagName.HandsetSocket) {
				// Only a socket with local x scale exactly -1 mirrors the phone; any other value
				// leaves it upright.
				if ( con.transform.localScale.x == -1) 
				{
					transform.localScale = new Vector3 (-1, 1, 1);
					print("itt");
				}
				else 
				{
					transform.localScale = new Vector3 (1, 1, 1);
				}
			}
		}

		void HandleRemoved (Container con)
		{
		}
		void HandleMouseUp ()
		{
			// Released loose or into a CabinetKitchen container, the phone is reset to scale 1 and
			// rotated -90 degrees. In the cabinet it also moves to the container's origin.
			if (GetComponentInParent<Container> () == null || 
				GetComponentInParent<Container> () != null && GetComponentInParent<Container> ().tagName == TagName.CabinetKitchen)
			{
				transform.localScale = Vector3.one;
				transform.localEulerAngles = new Vector3 (0, 0, -90);

				if (GetComponentInParent<Container> () != null && GetComponentInParent<Container> ().tagName == TagName.CabinetKitchen)
				{
					transform.localPosition = new Vector3 (0, 0, 0);
				}
			}		
			ac.Mute = true;
			alreadyCalled = false;
			isOver = false;
		}
	}
}
