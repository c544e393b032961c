/*
 * Pours cleaner into a bucket. While it is dragged over a pour socket that accepts items, the
 * bottle snaps to the socket, tilts 90 degrees, hides disableThis, shows particles and plays a
 * looping pour sound once per contact. A full bucket is turned green, and any blue is cleared
 * first. Release or touching no collider restores the bottle and stops the effects.
 */
using UnityEngine;

namespace Zalmera
{
	public class CleaningForFloor : MonoBehaviour
	{
		public AudioClip pouring;
		public GameObject disableThis;
		public ParticleSystem ps;

		PickController pc;
		bool isOverBucket;
		bool alreadyCalled;
		AudioController ac;

		void Start()
		{
			pc = GetComponent<PickController> ();
			pc.OnMouseDragCollHit += HandleCollHit;
			pc.OnMouseDragNoCollHit += HandleNoCollHit;
			pc.OnMouseUp += HandleMouseUp;
			// Registers with its starting container so it begins seated there.
			if (GetComponentInParent<Container> () != null) {
				GetComponentInParent<Container> ().Receive (pc);
			}
			ac = SoundManager.Instance.Init (SoundManager.SoundType.Effect, pouring ? pouring.name : "no sound", 1f, true, transform, true);
		}

		void HandleMouseUp()
		{
			isOverBucket = false;
			alreadyCalled = false;
			if (!disableThis.activeSelf) {
				disableThis.SetActive (true);
			}
			pc.transform.localEulerAngles = new Vector3 (0, 0, 0);
			ac.Stop ();
			ps.Stop ();
		}

		void HandleCollHit (Container con)
		{
			if (con.tagName == TagName.PourSocket && !con.doNotAcceptAnything) {
				transform.position = con.transform.position;
				isOverBucket = true;
				// Only a full bucket is coloured, and blue is removed so the bucket shows one
				// colour.
				if (con.GetComponentInParent<Bucket> ().isFull) {
					if (con.GetComponentInParent<Bucket> ().isBlue) {
						con.GetComponentInParent<Bucket> ().DecoloringBlue ();
					}
					con.GetComponentInParent<Bucket> ().ColorGreen ();
				}
			}
			// alreadyCalled stops the effects from restarting on every drag event over the socket.
			if (isOverBucket && !alreadyCalled) {
				alreadyCalled = true;
				disableThis.SetActive (false);
				ps.gameObject.SetActive (true);
				ps.Play ();
				pc.transform.localEulerAngles = new Vector3 (0, 0, 90);
				ac.Play ();
			}
		}

		void HandleNoCollHit ()
		{
			isOverBucket = false;
			alreadyCalled = false;
			if (!disableThis.activeSelf) {
				disableThis.SetActive (true);
			}
			pc.transform.localEulerAngles = new Vector3 (0, 0, 0);
			ps.Stop ();
			ps.gameObject.SetActive (false);
			ac.Stop ();
		}
	}
}
