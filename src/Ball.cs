/*
 * Makes a ball that bounces and can be thrown, driven by events from the PickController on the
 * same object. Pressing or dragging holds the body kinematic. Releasing it outside a Container
 * makes it dynamic and pushes it along the pointer's last movement. Each ground hit plays the
 * bounce sound and counts toward freezing the ball. When a Container accepts the ball, the ball
 * freezes and stores that container's position.
 */
using UnityEngine;

namespace Zalmera 
{
	public class Ball : MonoBehaviour 
	{
		PickController pc;
		int hitTimes;
		Vector3 initPosition;
		float timer;
		bool checkXvelocity;
		bool inHand;
		Vector3 contPos;
		AudioController ac;
		public AudioClip BounceSound;
		// Use this for initialization
		void Start () 
		{
			pc = GetComponent<PickController>();
			pc.OnHitGround += HandleOnHitGround;
			pc.OnMouseDown += HandleOnMouseDown;
			pc.OnMouseUp += HandleOnMouseUp;
			pc.OnMouseDrag += HandleOnMouseDrag;
			pc.OnWasAccepted += HandleOnWasAccepted;
			pc.OnWasRemoved += HandleOnWasRemoved;
			// One AudioController for the bounce clip is created here and reused for every hit.
			// "no sound" is passed when no clip is assigned.
			ac = SoundManager.Instance.Init (SoundManager.SoundType.Effect, BounceSound? BounceSound.name : "no sound", 1f, false, transform);
		}

		void HandleOnWasAccepted (Container cont)
		{
			pc.hasForce = false;
			pc.RigidbodyObj.isKinematic = true;
			inHand = true;
			contPos = cont.transform.position;
		}

		void MoveToPosition ()
		{
			transform.position = contPos;
		}

		void HandleOnWasRemoved (Container cont)
		{
			inHand = false;
		}

		void HandleOnHitGround (Collision2D coll)
		{
			// Hitting an object whose name contains "Wall" copies that object's sprite sorting
			// order onto the ball's first child renderer, or 1 if the wall has no renderer.
			if (coll.transform.name.Contains("Wall")) 
			{
			if(coll.transform.GetComponent<SpriteRenderer>() != null)
				transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = coll.transform.GetComponent<SpriteRenderer> ().sortingOrder;
			else
				transform.GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = 1;
			}
			if (pc.RigidbodyObj.velocity.x < 1  || pc.RigidbodyObj.velocity.x > -1) {
				hitTimes++;
				// A hit that arrives while the sound is still playing halves the volume, so quick
				// bounces fade 1, 0.5, 0.25. A hit after the sound has ended resets the volume to
				// 1.
				if(ac.IsPlaying)
				{
					ac.Volume = ac.Volume / 2;
				}
				else
				{
					ac.Volume = 1;
				}
				ac.Play();
				// The 21st hit since the last press makes the body kinematic and stops the
				// bouncing. HandleOnMouseDown resets the count.
				if (hitTimes > 20) {
					pc.RigidbodyObj.isKinematic = true;
				}
			} else {
				checkXvelocity = true;
			}

		}
		
		// Update is called once per frame
		void Update () 
		{
			if (checkXvelocity) {
				if (pc.RigidbodyObj.velocity.x == 0) {
					StopBounce ();
				}
			}
		}

		void StopBounce ()
		{
			checkXvelocity = false;
		}

		void HandleOnMouseDown ()
		{
			ac.Volume = 1;
			hitTimes = 0;
			pc.hasForce = false;
			pc.RigidbodyObj.isKinematic = true;
		}

		void HandleOnMouseDrag ()
		{
			// This is overwritten on every drag event, so at release it holds the position from
			// the last drag frame.
			initPosition = InputManager.Instance.GetMousePosition;
			pc.hasForce = false;
			pc.RigidbodyObj.isKinematic = true;
		}

		void HandleOnMouseUp ()
		{
			// A ball released while parented to a Container stays kinematic and is not thrown.
			if(transform.parent != null && transform.parent.GetComponent<Container>() != null)
			{
				pc.hasForce = false;
				pc.RigidbodyObj.isKinematic = true;
				return;
			}
			pc.hasForce = false;
			pc.RigidbodyObj.isKinematic = true;
			float dist = Mathf.Abs (initPosition.x - InputManager.Instance.GetMousePosition.x);
			float dist2 = Mathf.Abs (initPosition.y - InputManager.Instance.GetMousePosition.y);

			// The push points where the pointer moved, at 1000 per world unit. A last drag at x 2
			// released at x 1.5 gives dist 0.5 and a 500 push to the left.
			if (initPosition.x > InputManager.Instance.GetMousePosition.x) 
			{
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, "throw ball", 1.0f, false, false, true);

				pc.hasForce = true;
				pc.RigidbodyObj.isKinematic = false;
				pc.RigidbodyObj.AddForce (-Vector2.right * dist * 1000.0f);
			} 
			else 
			{				
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, "throw ball", 1.0f, false, false, true);

				pc.hasForce = true;
				pc.RigidbodyObj.isKinematic = false;
				pc.RigidbodyObj.AddForce (Vector2.right * dist * 1000.0f);
			}
			
			if(initPosition.y > InputManager.Instance.GetMousePosition.y)
			{
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, "throw ball", 1.0f, false, false, true);

				pc.hasForce = true;
				pc.RigidbodyObj.isKinematic = false;
				pc.RigidbodyObj.AddForce(-Vector2.up * dist2 * 1000.0f);
			}
			else
			{
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, "throw ball", 1.0f, false, false, true);

				pc.hasForce = true;
				pc.RigidbodyObj.isKinematic = false;
				pc.RigidbodyObj.AddForce(Vector2.up * dist2 * 1000.0f);
			}
			// With no movement at all, hasForce is cleared. The body goes back to kinematic only
			// on a freeze layer; otherwise it stays dynamic.
			if(initPosition.y == InputManager.Instance.GetMousePosition.y)
			{
				if(initPosition.x == InputManager.Instance.GetMousePosition.x)
				{
					pc.hasForce = false;
					if(pc.onFreezeLayer)
					{
						pc.RigidbodyObj.isKinematic = true;
					}
				}
			}
		}
		void delaySortingOrder()
		{
			if(GetComponentInParent<Container>() == null)
			{
				GetComponentInChildren<SpriteRenderer>().sortingOrder = 1100;
			}
		}
	}
}
