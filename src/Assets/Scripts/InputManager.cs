/*
 * Turns left-button mouse or touch input into picking, dragging and camera scrolling. On press it
 * raycasts the pick layer, keeps the PickController whose child sprite has the highest sorting
 * order as TopMost and sends it MouseDown. While the button is held it sends MouseDrag and, if the
 * press hit nothing, scrolls the camera through ScreenManager by the world-space drag. On release
 * it sends MouseUp and raises OnDrop. Horizontal drag amounts are queued so their average keeps
 * scrolling the camera as inertia after release, and SimulateMDown and SimulateMUp run the press
 * and release steps from code.
 */
using UnityEngine;
using System;

namespace Zalmera
{
	[RequireComponent (typeof(ScreenManager))]
public class InputManager : MonoBehaviour
	{
		#region fields
	
		/// <summary>
		/// Raised with the picked object's GameObject on each release that ends a pick, right after
		/// its MouseUp.
		/// </summary>
		public Action <GameObject> OnDrop;
		public static InputManager Instance;
		public MenuLayout[] menuLayouts;
		public LayerMask pickLayer;
		public bool updateOnMoveOnly;
	
	
		/// <summary>
		/// Raycast hits used to get object clicked by mouse or touches
		/// </summary>
		RaycastHit2D[] hits;
	
		Vector2 currentPosition = new Vector2 ();
		Vector2 deltaPosition = new Vector2 ();
		Vector2 lastPosition = new Vector2 ();
	
		/// <summary>
		/// This object's position at the last idle frame or release; the gap to the current
		/// position is what the inertia queue records.
		/// </summary>
		Vector2 lastCameraPosition = new Vector2 ();
	
	/// <summary>
	/// While true, Update runs the press branch every frame without a click and skips the idle
	/// inertia branch.
	/// </summary>
	public bool SimulateMouseDown;

		private byte lastButtonState;

		#region queue
		/// <summary>
		/// Recent horizontal scroll amounts, created with capacity 15; cleared on each press and
		/// averaged for inertia after release.
		/// </summary>
		private FixedScrollQueue scrollInertiaHistory = new FixedScrollQueue (15);
		#endregion

		/// <summary>
		/// World units per second for edge scrolling while a movable pick is dragged.
		/// </summary>
		private float translateSpeed = 10f;
		#endregion

		#region Properties
		public PickController TopMost {
			get;
			set;
		}

		public bool DoNotSlide {
			get;
			set;
		}

		public Vector3 GetMousePosition {
			get {
				return Camera.main.ScreenToWorldPoint (Input.mousePosition);
			}
		}

		public bool Disable {
			get;
			set;
		}

		#endregion

		void Awake ()
		{
			Instance = this;
		}
	
		#region public void SimulateMDown ()
		public void SimulateMDown ()
		{
			if (Disable)
				return;
			scrollInertiaHistory.Clear ();
			lastPosition = Input.mousePosition;
			int highest = int.MinValue;
			hits = Utilities.Ray2DAll (pickLayer);
		
			foreach (RaycastHit2D hit in hits) {
				PickController o = hit.collider.GetComponent<PickController> ();
				if (o != null) {
					SpriteRenderer sprite = o.GetComponentInChildren<SpriteRenderer> ();
					if (sprite != null) {
						// Strict comparison keeps the first hit among equal orders; e.g. sorting
						// orders 3, 7, 7 pick the first 7.
						if (sprite.sortingOrder > highest) {
							highest = sprite.sortingOrder;
							TopMost = o;
						}
					}
				}
			}
		
			if (TopMost != null) {
				// Unlike the press in Update, only characters get MouseDown here, while any other
				// pick still stays as TopMost for SimulateMUp.
				if (TopMost.IsCharacter) {
					TopMost.MouseDown ();
					return;
				}
			}
		}
		#endregion

		#region public void SimulateMUp()
		public void SimulateMUp ()
		{
			lastCameraPosition = transform.position;
		
			if (TopMost != null) {
				TopMost.MouseUp ();
				if (OnDrop != null) {
					OnDrop (TopMost.gameObject);
				}
				TopMost = null;
			}
			lastPosition = Vector2.zero;
		}
		#endregion
	
		// Update is called once per frame
		void Update ()
		{
			if (Disable)
				return;

			bool mousedown = Input.GetMouseButtonDown (0);

			// A fresh press over UI is ignored unless a character is being carried, so menus take
			// the click.
			if (mousedown && MenuCanvas.Instance.IsMouseOverUI () && !CharController.HoldingCharacter) {
				return;
			}

			// A press and release in the same frame is dropped entirely.
			if (Input.GetMouseButtonDown (0) && Input.GetMouseButtonUp (0)) {
				return;
			}

			if (Input.GetMouseButtonDown (0) && lastButtonState != 0) {
				return;
			}
			lastButtonState = 1;

			if (Input.GetMouseButtonUp (0) && lastButtonState != 1) {
				return;
			}
			lastButtonState = 0;


			if (!Input.GetMouseButton (0) && Input.GetMouseButtonDown (0)) {
				CharController.HoldingCharacter = false;
				foreach (MenuLayout m in menuLayouts) {
					m.LayoutDragged = false;
				}
			}
		
			// Idle frame with no press, hold or release: if drag history exists, the camera
			// scrolls by a fifth of its average (an average of 0.5 scrolls 0.1) and the camera's
			// move since the last idle frame is queued.
			if (!Input.GetMouseButtonDown (0) && !SimulateMouseDown && !Input.GetMouseButton (0) && !Input.GetMouseButtonUp (0)) {
				Vector3 scrollVector = (Vector3)lastCameraPosition - transform.position;
			
				if (scrollInertiaHistory.HasScrollHistory ()) {
					float averageX = scrollInertiaHistory.AverageInertia ();
					Vector3 vector = new Vector3 (averageX, 0f);
					vector.x /= 5f;
					ScreenManager.Instance.ScreenScroll (vector);
					scrollInertiaHistory.EnqueueFloat (scrollVector.x);
				}
				lastCameraPosition = transform.position;
			}
		
		
			if (Input.GetMouseButtonDown (0) || SimulateMouseDown) {
				scrollInertiaHistory.Clear ();
				lastPosition = Input.mousePosition;
				int highest = int.MinValue;
				hits = Utilities.Ray2DAll (pickLayer);
				foreach (RaycastHit2D hit in hits) {

					PickController o = hit.collider.GetComponent<PickController> ();
					if (o != null) {
						SpriteRenderer sprite = o.GetComponentInChildren<SpriteRenderer> ();
						if (sprite != null) {
							if (sprite.sortingOrder > highest) {
								highest = sprite.sortingOrder;
								TopMost = o;
							}
						}
					}
				}
			
				if (TopMost != null) {
					TopMost.MouseDown ();
				}
				EmotionManager.Instance.HideEmotionUI ();


				// A press above world y 0 closes open menu layouts, unless it lands on UI or a
				// character is held.
				if (Instance.GetMousePosition.y > 0) {
					if (MenuCanvas.Instance.IsAnyLayoutVisible () && !MenuCanvas.Instance.IsMouseOverUI () && !CharController.HoldingCharacter) {
						MenuCanvas.Instance.HideLayouts ();
					}
				}
			} else if (Input.GetMouseButton (0)) {
				// DoNotSlide stops dragging and all scrolling for the whole held phase.
				if (DoNotSlide) {
					return;
				}
			
				currentPosition = Input.mousePosition;
			
				// World-space drag; ScreenScroll subtracts its x from the camera, so the view
				// follows the pointer.
				Vector3 dragDelta = Camera.main.ScreenToWorldPoint (currentPosition) - Camera.main.ScreenToWorldPoint (lastPosition);
				deltaPosition = currentPosition - lastPosition;
				lastPosition = currentPosition;

				//disables drag if you have ticked UpdateOnMoveOnly
				bool shouldDrag = (!updateOnMoveOnly) || deltaPosition != Vector2.zero;

				//MOUSE DRAG HERE
				if (TopMost != null && shouldDrag) {
					TopMost.MouseDrag ();
				}
			
				if (MenuCanvas.Instance.IsMouseOverUI ()) {
					return;
				}

				// The camera scrolls only when the press hit nothing, no character is held and
				// neither of the first two menu layouts is dragged, so menuLayouts needs at least
				// two entries.
				if (hits == null || hits.Length == 0) {
					if (!CharController.HoldingCharacter) {
						if (!menuLayouts [0].LayoutDragged && !menuLayouts [1].LayoutDragged) {
							ScreenManager.Instance.ScreenScroll (dragDelta);
							scrollInertiaHistory.EnqueueFloat (dragDelta.x);
						}
					}
				}

				if (TopMost != null) {
					if (!TopMost.disableMove) {
						// Edge scrolling: beyond 92% or under 10% of the viewport width, the
						// camera moves toward that edge at translateSpeed, e.g. 0.2 units when
						// deltaTime is 0.02.
						if (Camera.main.WorldToViewportPoint (Utilities.MousePosition).x > 0.92f) {
							ScreenManager.Instance.ScreenScroll (-Vector3.right * Time.deltaTime * translateSpeed);
						} else if (Camera.main.WorldToViewportPoint (Utilities.MousePosition).x < 0.1f) {
							ScreenManager.Instance.ScreenScroll (Vector3.right * Time.deltaTime * translateSpeed);
						}
					}
				}
			
			} else if (Input.GetMouseButtonUp (0)) {
				// The release position becomes the inertia reference before the pick gets MouseUp
				// and OnDrop and TopMost is cleared.
				lastCameraPosition = transform.position;
				if (TopMost != null) {
					TopMost.MouseUp ();
					if (OnDrop != null) {
						OnDrop (TopMost.gameObject);
					}
					TopMost = null;
				}
				lastPosition = Vector2.zero;
			}
		}
	}
}
