using UnityEngine;
namespace Zalmera
{
	/// <summary>
	/// The bread swaps between its upright and lying renderers depending on whether it is held or
	/// set down. toasted selects the bread or toast pair.
	/// </summary>
	public class Bread : MonoBehaviour
	{
		//! Item which is lying on the plate 
		public SpriteRenderer bread_lying, bread, toast_lying, toast;
		public Sprite[] toastEating, breadEating;
		bool alreadyChanged, isBeingEaten;
		PickController pc;
		//! Checks whether a toaster item is toasted or not
		public bool toasted {
			get;
			set;
		}

		// Use this for initialization
		void Start ()
		{
			pc = GetComponent<PickController> ();
			pc.OnMouseDown += HandleMouseDown;
			pc.OnMouseUp += HandleMouseUp;
			pc.OnMouseDragCollHit += HandleDragColl;
			pc.OnWasAccepted += HandleAccepted;
			GetComponent<FoodElement> ().OnConsumed += HandleConsumed;
		}

		void HandleConsumed ()
		{
			// Once consumed, the child container accepts nothing more.
			GetComponentInChildren<Container> ().doNotAcceptAnything = true;
		}

		/// <summary>
		/// During this event the food element is currently gets eaten
		/// and the appearance of the food element inside the player is changing
		/// </summary>
		/// <param name="con">The Container is the "mouth".</param>
		void HandleDragColl (Container con)
		{
			//! make sure one visit in this block
			if (con.tagName == TagName.CharMouth && !alreadyChanged) {
				//! determine whether the food element is a toast or something else
				if (!toasted) {
					bread.enabled = false;
					bread_lying.enabled = true;
					GetComponent<FoodElement> ().foodSprite = bread_lying;
				} else {
					toast_lying.enabled = true;
					toast.enabled = false;
					GetComponent<FoodElement> ().foodSprite = toast_lying;
				}
				//! determine whether the item is being eaten or not. For more information see the function "HandleAccepted()"
				alreadyChanged = true;
				// FoodElement is enabled only once the bread reaches the mouth.
				GetComponent<FoodElement> ().enabled = true;
				isBeingEaten = true;
			}
		}

		/// <summary>
		/// Handles the mouseDown event
		/// </summary>
		void HandleMouseDown ()
		{
			if (!toasted) {
				bread.enabled = true;
				bread_lying.enabled = false;
				//! if the food is already changed because we eat then we should keep the state from where we eat
				if (alreadyChanged) {
					// This reads the current state sprite before the loop below overwrites
					// foodStates.
					bread.sprite = GetComponent<FoodElement> ().foodStates [GetComponent<FoodElement> ().currentState];
				}
				// foodStates must hold at least breadEating.Length entries. The same applies to
				// toastEating below.
				for (int i = 0; i < breadEating.Length; i++) {
					GetComponent<FoodElement> ().foodStates [i] = breadEating [i];
				}
			} else {
				toast.enabled = true;
				toast_lying.enabled = false;
				//! if the food is already changed because we eat then we should keep the state from where we eat
				if (alreadyChanged) {
					toast.sprite = GetComponent<FoodElement> ().foodStates [GetComponent<FoodElement> ().currentState];
				}
				for (int i = 0; i < toastEating.Length; i++) {
					GetComponent<FoodElement> ().foodStates [i] = toastEating [i];
				}
			}
		}

		/// <summary>
		/// Handles the mouseUp event
		/// </summary>
		void HandleMouseUp ()
		{
			// The lying sprite is shown only when the bread is dropped loose, or onto ToastPlate
			// or BigPlateContainer. Other containers keep the upright sprite.
			if (GetComponentInParent<Container> () == null || GetComponentInParent<Container> ().tagName == TagName.ToastPlate||GetComponentInParent<Container> ().tagName == TagName.BigPlateContainer) {
				if (!toasted) {
					bread.enabled = false;
					bread_lying.enabled = true;
					if (alreadyChanged) {
						bread_lying.sprite = GetComponent<FoodElement> ().foodStates [GetComponent<FoodElement> ().currentState];
					}
				} else {
					toast.enabled = false;
					toast_lying.enabled = true;
					if (alreadyChanged) {
						toast_lying.sprite = GetComponent<FoodElement> ().foodStates [GetComponent<FoodElement> ().currentState];
					}
				}
			}
		}

		/// <summary>
		/// This event uses for migrate the food element in appropriate container
		/// If player eats already than the food element cannot be accepted by the container
		/// </summary>
		/// <param name="con">Container on the other hand.</param>
		void HandleAccepted (Container con)
		{
			if (con.tagName == TagName.Toaster) {
				//! discard the food if player is eating at the moment, otherwise accept
				if (isBeingEaten) {
					// A bitten piece is rejected by the toaster.
					con.Discard (pc);
					pc.SetSortingOrderTo (10,"S_PICK");
				}
			} else if (con.tagName == TagName.CharHandL || con.tagName == TagName.CharHandR || con.tagName == TagName.CabinetKitchen) {
				// Each acceptance into a hand or cabinet shifts the bread 0.01 toward negative z,
				// so repeated accepts accumulate.
				transform.position = transform.position + new Vector3(0,0,-0.01f);
				if (toasted) {
					toast.enabled = false;
					toast_lying.enabled = true;
				} else {
					bread.enabled = false;
					bread_lying.enabled = true;
				}
			}
		}
	}
}
