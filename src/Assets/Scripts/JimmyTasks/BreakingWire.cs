/*
 * Runs a broken-wire event. The wire breaks after a random delay, the light goes off and a spark
 * sound repeats. Clicking the broken wire repairs it, makes the light flicker through Spooky and
 * schedules the next break. Midway through the flicker run, a ghost appears at a midpoint, bobs
 * for 4 s in movingGhost, then plays an animation, may drop its cloth item and hides.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
	public class BreakingWire : MonoBehaviour
	{
		public AudioClip ghostHowl;
		public AudioClip whenItsBroken;
		public Animator ghostAnimator;
		public ParticleSystem sparks;
		public Transform ghostPosition;
		public Transform ghostMidPosition;
		public SpriteRenderer wireOff;
		public SpriteRenderer wireOn;
		public SpriteRenderer wireBroken;
		public SpriteRenderer wireGood;
		public SwitchandlerBrokenWire lightSwitch;
		public bool isBroken;
		public AudioClip wiring;
		public ParticleSystem bigSparks;

		AudioController ac;
		PickController pc;
		int index;
		bool alreadyCalled;
		Vector3 ghostsDefaultPosition;
		Vector3 ghostSpritePosition;
		bool ghostWasHidden;
		int ghostCalls;

		void Start()
		{
			pc = GetComponent<PickController> ();
			pc.OnMouseDown += HandleMouseDown;

			ghostsDefaultPosition = ghostPosition.position;
			// Integer Random.Range excludes its maximum, so the first break comes after 8 to 11
			// whole seconds.
			Invoke ("BreakTheWire", Random.Range (8, 12));
			ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, ghostHowl? ghostHowl.name:" no sound", 1f, false, transform, true);
		}

		void HandleMouseDown()
		{
			if (isBroken) {
				isBroken = false;
				Switching (false);
				CancelInvoke ("BreakTheWire");
				sparks.Play ();
				Invoke ("Spooky", Random.Range (0.2f, 0.5f));
				CancelInvoke ("ZapSparkleSound");
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, wiring ? wiring.name : "no sound", 1, false, false, true, 0, null);
				// By the same rule, the next break comes 200 to 299 seconds after the repair.
				Invoke ("BreakTheWire", Random.Range (200, 300));
			}
		}

		void Spooky()
		{
			// Each call toggles the switch and reschedules itself 0.2 to 0.5 s later, so index 1
			// through 14 gives 14 toggles, and the ghost starts at index 7. The call after that
			// resets the run and switches the light back on if the toggles left it off.
			if (index < 14) {
				index++;
				lightSwitch.Switching ();
				CancelInvoke ("Spooky");
				Invoke ("Spooky", Random.Range (0.2f, 0.5f));
				if (index > 6 && !alreadyCalled) {

					if (!ac.IsPlaying) {
						ac.Play ();
					}
					if(!ghostPosition.gameObject.activeSelf)
					{
						ghostPosition.gameObject.SetActive (true);
						ghostWasHidden = true;
					}
					ghostsDefaultPosition = ghostPosition.position;
					ghostPosition.position = ghostMidPosition.position;
					// Ends any earlier bobbing so only one movingGhost runs.
					StopAllCoroutines ();
					StartCoroutine (movingGhost());
					alreadyCalled = true;
				}
			} else {
				index = 0;
				alreadyCalled = false;
				if (!lightSwitch.isOn) {
					lightSwitch.Switching ();
				}

			}
		}

		IEnumerator movingGhost()
		{
			float endTime = Time.time + 4;
			var currentPosition = ghostPosition.position;
			while (Time.time < endTime) {
				// Bobs up to 2 units above and below the spot where the coroutine began, following
				// the sine of game time.
				ghostPosition.position = (2 * Mathf.Sin (Time.time) * Vector3.up) + currentPosition;
				yield return null;
			}
			print ("Called " + ghostCalls);
			ghostCalls++;
			ghostAnimator.gameObject.SetActive (true);
			ghostAnimator.enabled = true;
			ghostAnimator.Play ("GhostMoving2");
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, ghostPosition.GetComponentInChildren<PickController>().PickupSound ? ghostPosition.GetComponentInChildren<PickController>().PickupSound.name : "no sound", 1, false, false, true, 0, transform, true);
			// The enabled collider marks a ghost that still carries its item; disabling it means
			// this spawn and physics release run only while the collider stays off.
			if (ghostPosition.GetComponentInChildren<PickController> ().GetComponent<BoxCollider2D> ().enabled) {
				ghostPosition.GetComponentInChildren<ObjectSpawner> ().GeneratePrefab ();
				ghostPosition.GetComponentInChildren<ClothSetup>().GetComponent<Rigidbody2D>().isKinematic = false;
				ghostPosition.GetComponentInChildren<ClothSetup>().transform.parent = ghostPosition.transform.parent;
				ghostPosition.GetComponentInChildren<PickController> ().GetComponent<BoxCollider2D> ().enabled = false;
				ghostPosition.GetChild (0).GetComponent<SpriteRenderer>().enabled = false;
			}
			ghostPosition.gameObject.SetActive (false);
			index = 0;
			alreadyCalled = false;
		}

		void BreakTheWire()
		{
			ghostAnimator.enabled = false;
			ghostAnimator.gameObject.SetActive (false);
			isBroken = true;
			Switching (true);
			if (lightSwitch.isOn) {
				lightSwitch.Switching ();
			}
			ZapSparkleSound();
		}

		/// <summary>
		/// Reschedules itself every 5 s until a repair cancels it.
		/// </summary>
		public void ZapSparkleSound()
		{
			bigSparks.Play ();
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, whenItsBroken ? whenItsBroken.name : "no sound", 1, false, false, true, 0, transform, true);
			Invoke ("ZapSparkleSound", 5);
		}

		/// <summary>
		/// true shows the off and broken sprites; false shows the on and good ones.
		/// </summary>
		void Switching(bool broken)
		{
			wireOff.enabled = broken;
			wireOn.enabled = !broken;
			wireBroken.enabled = broken;
			wireGood.enabled = !broken;
		}
	}
}
