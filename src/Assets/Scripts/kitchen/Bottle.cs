using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{

	/// <summary>
	/// Dragging the bottle within 0.5 units of a glass tilts it over the glass. The glass then
	/// advances one liquid state every 0.5 s until the last liquid sprite.
	/// </summary>
	public class Bottle : MonoBehaviour
	{
		public AudioClip pouring;
		PickController pc;
		//! This is the liquid image that replaced the default sprite of the bottle, when the player poured liquid into a glass.
		public Sprite[] liquid;
		public ParticleSystem ps;
		bool isOver;
		bool alreadyCalled;
		//! this is the default glass where the player pours liquid
		Container glass;
		//! play one particle effect per container
		int lastContainer;
		[Space(10)]
		[Header ("destroy the cup")]
		//! this is the broken sprite that indicates the glass is broken
		public Sprite broken_liquid;
		AudioController ac;
		// Use this for initialization
		void Start ()
		{
			pc = GetComponent<PickController> ();
			pc.OnMouseDragCollHit += HandleDragColl;
			pc.OnMouseDragNoCollHit += HandleNoColl;
			pc.OnMouseUp += HandleUp;
			ac = SoundManager.Instance.Init (SoundManager.SoundType.Effect, pouring ? pouring.name : "no sound", 1, true, transform, true);
		}

		/// <summary>
		/// Handles something is picked with dragging and there is collision with another container
		/// </summary>
		/// <param name="con">The container which is in collision with the picked gameobject.</param>
		void HandleDragColl(Container con)
		{
			//!check two things: if the other container is the glass && or the distance between the two container is less than 0.5
			if (con.tagName == TagName.GlassWithCoffeMilkEtc && Vector2.Distance (transform.position, con.transform.position) < 0.5f) {
				//! bool trigger when the glass is not full yet and you can pour liquid into it
				if (con.GetComponentInParent<FoodElement> ().currentState < (liquid.Length - 1)) {
					// Pouring is allowed below liquid.Length - 1. With 4 liquid sprites, filling
					// stops at state 3.
					isOver = true;
				}
			}
			//! otherwise reset the pouring
			else {
				HandleUp ();
				ps.Stop ();
				ac.Stop ();
				isOver = false;
				alreadyCalled = false;
				StopAllCoroutines ();
			}
			//! once the bool isOver is true we pour
			if (isOver) {
				//!check if the liquid sprite of the glass is empty or there is liquid already
				if(con.GetComponentInParent<FoodElement> ()!=null && liquid [1] == con.GetComponentInParent<FoodElement> ().foodStates [1])
				{
					//! for the particle to only one per container
					lastContainer = con.GetHashCode ();
					transform.position = con.transform.position + new Vector3 (-0.3f, 0, 0);
					transform.localEulerAngles = new Vector3 (0, 0, -90);
					transform.GetComponentInChildren<SpriteRenderer> ().enabled = false;
				}
				// Drag collision events repeat every frame, so alreadyCalled makes this setup run
				// once per approach.
				if (!alreadyCalled) {
					alreadyCalled = true;
					//!check if the liquid the player is pouring is coffee or else milk
					if (con.GetComponentInParent<FoodElement> ().currentState == FoodState.Raw && con.GetComponentInParent<PickController>()!=null) {
						for (int i = 0; i < liquid.Length; i++) {
							// foodStates must hold at least liquid.Length entries.
							con.GetComponentInParent<FoodElement> ().foodStates [i] = liquid [i];
						}
						//! inside here is the destroying part
						con.GetComponentInParent<Glass> ().broken_liquid.sprite = broken_liquid;
					}
					if (liquid [1] == con.GetComponentInParent<FoodElement> ().foodStates [1]) {
						ac.Play ();
						StartCoroutine (filling (con));
						ps.gameObject.SetActive (true);
						ps.Play ();
					} 
					//! stop every ongoing normal behavior
					else {
						// If the glass already holds another liquid, nothing is poured.
						StopAllCoroutines ();
						ps.Stop ();
						ac.Stop();
					}
				}
			}
		}

		void HandleNoColl()
		{
			ps.Stop ();
			ps.gameObject.SetActive (false);
			transform.localEulerAngles = new Vector3 (0, 0, 0);
			if (!transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled) {
				transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
			}

			alreadyCalled = false;
			StopAllCoroutines ();
			ac.Stop ();
			isOver = false;
		}

		/// <summary>
		/// Fills the container up until it reaches the very part ..
		/// </summary>
		/// <param name="cont">The container the player is trying to pour liquid into.</param>
		IEnumerator filling(Container cont)
		{
			// Each step re-checks the flag and container. HandleUp or HandleNoColl clearing
			// alreadyCalled, or a container switch, ends the chain.
			if (alreadyCalled&&lastContainer==cont.GetHashCode()) {
				if (cont.GetComponentInParent<FoodElement> ().currentState < (liquid.Length - 1)) {
					//! change the current state of the food element within the container ..
					cont.GetComponentInParent<FoodElement>().currentState++;
					//! .. SetStageTo() set the current food element to the new state
					cont.GetComponentInParent<FoodElement> ().SetStageto (cont.GetComponentInParent<FoodElement>().currentState);
					yield return new WaitForSeconds (0.5f);
					// Each step starts a new coroutine after 0.5 s. Going from state 0 to 3 takes
					// three steps, 1.5 s.
					StartCoroutine (filling (cont));
				} else {
					StopAllCoroutines ();
					alreadyCalled = false;
					isOver = false;
					ps.Stop ();
					ac.Stop();
					HandleUp ();
					ps.gameObject.SetActive (false);
				}
			} else {
				isOver = false;
				alreadyCalled = false;
				ps.Stop ();
				HandleUp ();
				ps.gameObject.SetActive (false);
			}
		}
		/// <summary>
		/// handles the mouseUp event
		/// </summary>
		private void HandleUp()
		{
			transform.localEulerAngles = new Vector3 (0, 0, 0);
			if (!transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled) {
				transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
			}
			//! reset to default
			glass = null;
			alreadyCalled = false;
			isOver = false;
			ps.Stop ();
			ac.Stop();
			ps.gameObject.SetActive (false);
		}

	}
}
