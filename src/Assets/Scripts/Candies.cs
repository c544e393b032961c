/*
 * Handles a held food item. When it is dropped into a character's hand, it sets its scale,
 * position and angle from inspector values chosen by hand, character type and stance, and it
 * follows later stance changes through the character's OnChangeState event. While it is dragged
 * over a mouth, it shrinks by 0.3 every half second with an eating sound until it is too small. At
 * that point its sprite is hidden, and it may destroy itself. Releasing it loose or into a kitchen
 * cabinet restores its resting rotation.
 */
using UnityEngine;

namespace Zalmera
{
	public class Candies : MonoBehaviour
	{
		public AudioClip eatingSound;
		public Transform rotateThis;
		public Transform growThis;
		/// <summary>
		/// When true, the item is destroyed once it is fully eaten; otherwise only its sprite is
		/// hidden.
		/// </summary>
		public bool destroyThis;
		/// <summary>
		/// Resting z rotation applied on release; Start replaces 0 with -90.
		/// </summary>
		public float rotateZ;

		[Header("Flip left")]
		public Vector3 flipLeft;
		[Header("Flip right")]
		public Vector3 flipRight;

		[Header("Right Hand Male")]
		public Vector3 offsetRightMaleStanding;
		public Vector3 angleRightMaleStanding;
		public Vector3 offsetRightMaleSitting;
		public Vector3 angleRightMaleSitting;
		[Header("Left Hand Male")]
		public Vector3 offsetLeftMaleStanding;
		public Vector3 angleLeftMaleStanding;

		[Header("Right Hand Female")]
		public Vector3 offsetRightFemaleStanding;
		public Vector3 angleRightFemaleStanding;
		public Vector3 offsetRightFemaleSitting;
		public Vector3 angleRightFemaleSitting;
		[Header("Left Hand Female")]
		public Vector3 offsetLeftFemaleStanding;
		public Vector3 angleLeftFemaleStanding;

		[Header("Right Hand Teen")]
		public Vector3 offsetRightTeenStanding;
		public Vector3 angleRightTeenStanding;
		public Vector3 offsetRightTeenSitting;
		public Vector3 angleRightTeenSitting;
		[Header("Left Hand Teen")]
		public Vector3 offsetLeftTeenStanding;
		public Vector3 angleLeftTeenStanding;

		[Header("Right Hand Kid")]
		public Vector3 offsetRightKidStanding;
		public Vector3 angleRightKidStanding;
		public Vector3 offsetRightKidSitting;
		public Vector3 angleRightKidSitting;
		[Header("Left Hand Kid")]
		public Vector3 offsetLeftKidStanding;
		public Vector3 angleLeftKidStanding;


		PickController pc;
		Container mouth;
		/// <summary>
		/// isOver and alreadyCalled gate the eating loop: both are set on the first mouth hit of a
		/// drag and cleared on release or when the drag touches no collider.
		/// </summary>
		bool isOver;
		bool alreadyCalled;
		/// <summary>
		/// Inspector rotation of rotateThis, captured in Start and restored on release because
		/// picking the item up zeroes it.
		/// </summary>
		Vector3 rotateThisAngle;

		void Start()
		{
			pc = GetComponent<PickController> ();
			pc.OnMouseDown += HandleMouseDown;
			pc.OnMouseUp += HandleMouseUp;
			pc.OnMouseDragCollHit += HandleDrag;
			pc.OnMouseDragNoCollHit += HandleNoColl;
			pc.OnWasAccepted += HandleAccepted;
			pc.OnWasRemoved += HandleRemoved;
			pc.OnWasDiscarded += HandleDiscarded;
			if (rotateZ == 0) {
				rotateZ = -90;
			}
			rotateThisAngle = rotateThis.localEulerAngles;
		}

		void HandleRemoved (Container con)
		{
			if (con.tagName == TagName.CharHandR || con.tagName == TagName.CharHandL) {
				// Unsubscribing stops that character's later stance changes from moving an item no
				// longer in its hand.
				con.GetComponentInParent<CharController> ().OnChangeState -= HandleCharStance;
			}
		}

		void HandleAccepted (Container con)
		{
			if (con.tagName == TagName.CharHandL || con.tagName == TagName.CharHandR) {
				
				// Subscribes for later changes, then applies the current stance at once so the
				// item snaps into pose on drop.
				con.GetComponentInParent<CharController> ().OnChangeState += HandleCharStance;
				HandleCharStance (con.GetComponentInParent<CharController> ().CurrentStance);

			}
		}

		/// <summary>
		/// Stances other than standing and sitting leave the transform unchanged.
		/// </summary>
		void HandleCharStance (CharController.StanceTypes stance)
		{
			if (stance == CharController.StanceTypes.STANDING) {
				Standing ();
			} else if (stance == CharController.StanceTypes.SITTING) {
				Sitting ();
			}
		}

		/// <summary>
		/// The hand tag picks the flip scale, and the character type picks position and angle: DAD
		/// uses the male set, MOM the female set, TEENBOY and TEENGIRL the teen set, BOY and GIRL
		/// the kid set. Any other type still gets the flip but keeps its previous position and
		/// angle.
		/// </summary>
		void Standing ()
		{
			if (pc.GetComponentInParent<Container> ().tagName == TagName.CharHandR) {
				pc.transform.localScale = flipRight;
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.DAD) {
					pc.transform.localPosition = offsetRightMaleStanding;
					pc.transform.localEulerAngles = angleRightMaleStanding;
				}
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.MOM) {
					pc.transform.localPosition = offsetRightFemaleStanding;
					pc.transform.localEulerAngles = angleRightFemaleStanding;
				}
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.TEENBOY ||
				   pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.TEENGIRL) {
					pc.transform.localPosition = offsetRightTeenStanding;
					pc.transform.localEulerAngles = angleRightTeenStanding;
				}
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.BOY ||
				   pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.GIRL) {
					pc.transform.localPosition = offsetRightKidStanding;
					pc.transform.localEulerAngles = angleRightKidStanding;
				}
			}
			if (pc.GetComponentInParent<Container> ().tagName == TagName.CharHandL) {
				pc.transform.localScale = flipLeft;
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.DAD) {
					pc.transform.localPosition = offsetLeftMaleStanding;
					pc.transform.localEulerAngles = angleLeftMaleStanding;
				}
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.MOM) {
					pc.transform.localPosition = offsetLeftFemaleStanding;
					pc.transform.localEulerAngles = angleLeftFemaleStanding;
				}
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.TEENBOY ||
				   pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.TEENGIRL) {
					pc.transform.localPosition = offsetLeftTeenStanding;
					pc.transform.localEulerAngles = angleLeftTeenStanding;
				}
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.BOY ||
				   pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.GIRL) {
					pc.transform.localPosition = offsetLeftKidStanding;
					pc.transform.localEulerAngles = angleLeftKidStanding;
				}
			}
		}

		/// <summary>
		/// Discarding unsubscribes from any parent character, then runs the release logic to reset
		/// rotation and stop eating.
		/// </summary>
		void HandleDiscarded (Container con)
		{
			if (con.GetComponentInParent<CharController> () != null) {
				con.GetComponentInParent<CharController> ().OnChangeState -= HandleCharStance;
			}
			HandleMouseUp ();
		}

		/// <summary>
		/// Uses the same selection as Standing with the right-hand sitting values; the left hand
		/// takes the standing values, since no left-hand sitting fields exist.
		/// </summary>
		void Sitting ()
		{
			if (pc.GetComponentInParent<Container> ().tagName == TagName.CharHandR) {
				pc.transform.localScale = flipRight;
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.DAD) {
					pc.transform.localPosition = offsetRightMaleSitting;
					pc.transform.localEulerAngles = angleRightMaleSitting;
				}
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.MOM) {
					pc.transform.localPosition = offsetRightFemaleSitting;
					pc.transform.localEulerAngles = angleRightFemaleSitting;
				}
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.TEENBOY ||
				   pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.TEENGIRL) {
					pc.transform.localPosition = offsetRightTeenSitting;
					pc.transform.localEulerAngles = angleRightTeenSitting;
				}
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.BOY ||
				   pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.GIRL) {
					pc.transform.localPosition = offsetRightKidSitting;
					pc.transform.localEulerAngles = angleRightKidSitting;
				}
			}
			if (pc.GetComponentInParent<Container> ().tagName == TagName.CharHandL) {
				pc.transform.localScale = flipLeft;
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.DAD) {
					pc.transform.localPosition = offsetLeftMaleStanding;
					pc.transform.localEulerAngles = angleLeftMaleStanding;
				}
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.MOM) {
					pc.transform.localPosition = offsetLeftFemaleStanding;
					pc.transform.localEulerAngles = angleLeftFemaleStanding;
				}
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.TEENBOY ||
				   pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.TEENGIRL) {
					pc.transform.localPosition = offsetLeftTeenStanding;
					pc.transform.localEulerAngles = angleLeftTeenStanding;
				}
				if (pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.BOY ||
				   pc.GetComponentInParent<CharController> ().CharType == CharController.CharacterType.GIRL) {
					pc.transform.localPosition = offsetLeftKidStanding;
					pc.transform.localEulerAngles = angleLeftKidStanding;
				}
			}
		}

		/// <summary>
		/// Picking the item up zeroes both rotations so it is held upright while dragged.
		/// </summary>
		void HandleMouseDown()
		{
			rotateThis.localEulerAngles = new Vector3 (0, 0, 0);
			transform.localEulerAngles = Vector3.zero;
		}

		void HandleMouseUp()
		{
			// Only items left loose or placed in a kitchen cabinet return to the resting pose;
			// items in any other container keep their current transform.
			if (GetComponentInParent<Container> () == null || (GetComponentInParent<Container> () != null && GetComponentInParent<Container> ().tagName == TagName.CabinetKitchen)) {
				transform.localEulerAngles = new Vector3 (0, 0, rotateZ);
				rotateThis.localEulerAngles = rotateThisAngle;
				// After the rotation reset, the item is handed again to a ContainerSlipping found
				// above it.
				if (GetComponentInParent<Container> () != null && GetComponentInParent<ContainerSlipping> () != null) {
					GetComponentInParent<ContainerSlipping> ().HandleReceived (pc);	
				}
			}
			// Release always cancels a pending bite and clears the mouth target.
			CancelInvoke ("Eating");
			alreadyCalled = false;
			isOver = false;
			mouth = null;
		}

		/// <summary>
		/// Each call takes one bite and schedules the next 0.5 s later. Example: from scale 1,
		/// bites leave 0.7, 0.4 and then 0.1; at 0.1 the test 0.1 - 0.3 &gt; 0 fails, so the sprite
		/// is hidden and the loop ends.
		/// </summary>
		void Eating()
		{
			if (mouth != null && mouth.tagName == TagName.CharMouth && alreadyCalled) {
				if (growThis.localScale.x - 0.3f > 0) {
					SoundManager.Instance.Play (SoundManager.SoundType.Effect, eatingSound ? eatingSound.name : "no sound", 1, false, false, true, 0, null);
					growThis.localScale -= new Vector3 (0.3f, 0.3f, 0.3f);

				} else {
					// The first child's sprite is hidden whether or not destroyThis is set.
					growThis.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
					// Returning here ends the loop; with no pc the code falls through and
					// schedules another Eating call.
					if (pc != null) {
						if (destroyThis) {
							pc.SelfDestroy ();
						}
						return;
					}

				}
				Invoke ("Eating", 0.5f);
			}
		}

		void HandleDrag (Container con)
		{
			if (con.tagName == TagName.CharMouth) {
				isOver = true;
			}
			// Only the first mouth hit of a contact starts the loop; alreadyCalled blocks a new
			// Invoke on every drag event.
			if (isOver && !alreadyCalled) {
				mouth = con;
				alreadyCalled = true;
				Invoke ("Eating", 0.5f);
			}
		}

		void HandleNoColl ()
		{
			// Touching no collider cancels the pending bite, so eating restarts 0.5 s after the
			// next mouth hit.
			CancelInvoke ("Eating");
			isOver = false;
			alreadyCalled = false;
			mouth = null;
		}
	}
}
