/*
 * Sprays in bursts while the held bottle is dragged over a window. startParticle plays for 0.2 s,
 * and stopParticleWindows pauses for 0.3 s before restarting it, so the two keep invoking each
 * other. When the drag touches no collider, the bottle untilts and flips to face the camera.
 */
using UnityEngine;

namespace Zalmera
{
	public class CleanSpray : MonoBehaviour
	{
		public ParticleSystem ps;
		public Transform rotateThis;
		public AudioClip cleanSpray;

		PickController pc;
		bool isOverWindow;
		bool alreadyCalled;
		Container windows;

		void Start()
		{
			pc = GetComponent<PickController> ();
			pc.OnMouseDragCollHit += HandleCollHit;
			pc.OnMouseDragNoCollHit += HandleNoCollHit;
			pc.OnWasAccepted += HandleAccepted;
		}

		void HandleAccepted (Container con)
		{
			if (con.tagName == TagName.CharHandL) {
				pc.transform.localScale = Vector3.one;
			}
			if (con.tagName == TagName.CharHandR) {
				// A right hand mirrors the bottle on x; a left hand uses normal scale.
				pc.transform.localScale = new Vector3 (-1f, 1f, 1f);
			}
		}

		void flipping()
		{
			// Scale x becomes 1 when the camera is left of the bottle and -1 otherwise, and it
			// changes only when the sign differs.
			if (Camera.main.transform.position.x < pc.transform.position.x) {
				if (pc.transform.localScale.x < 0) {
					pc.transform.localScale = new Vector3 (1f, 1f, 1f);
				}
			} else if(Camera.main.transform.position.x >= pc.transform.position.x){
				if (pc.transform.localScale.x > 0) {
					pc.transform.localScale = new Vector3 (-1f, 1f, 1f);
				}
			}
		}

		void HandleCollHit (Container con)
		{
			if (con.tagName == TagName.Windows) {
				isOverWindow = true;
				windows = con;
			}
			if (isOverWindow && !alreadyCalled) {
				ps.Play ();
				rotateThis.localEulerAngles = new Vector3 (0, 0, -30f);
				startParticle ();
				alreadyCalled = true;
			}
		}

		void stopParticleWindows()
		{
			ps.Stop ();
			Invoke ("startParticle", 0.3f);
		}

		void startParticle()
		{
			ps.Play ();
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, cleanSpray ? cleanSpray.name : "no sound", 1f, false, false, true, 0, null, false);
			Invoke ("stopParticleWindows", 0.2f);
		}

		void HandleNoCollHit ()
		{
			flipping ();
			isOverWindow = false;
			alreadyCalled = false;
			rotateThis.localEulerAngles = new Vector3 (0, 0, 0);
			ps.Stop ();
			// Both pending invokes must be cancelled, or the burst cycle would keep restarting
			// after the bottle leaves the window.
			CancelInvoke ("startParticle");
			CancelInvoke ("stopParticleWindows");
		}
	}
}
