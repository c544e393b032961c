/*
 * Plays a looping sweep sound while the held broom is dragged over an L_FREEZE surface and the
 * pointer has moved since the last drag event. Otherwise the sound stops 0.1 s later, or at once
 * when the mouse is released.
 */
using UnityEngine;

namespace Zalmera
{
	public class Broom : MonoBehaviour
	{
		public AudioClip sweeping;
		public Transform targetPoint;

		AudioController ac;
		PickController pc;
		Vector2 lastMousePosition;

		void Start()
		{
			pc = GetComponent<PickController> ();
			lastMousePosition = InputManager.Instance.GetMousePosition;
			ac = SoundManager.Instance.Init (SoundManager.SoundType.Effect, sweeping? sweeping.name : "no sound", 1f, true, transform, true);
			pc.OnMouseDrag += HandleDrag;
			pc.OnMouseUp += HandleMouseUp;
		}

		void HandleMouseUp()
		{
			StopSound ();
		}

		void HandleDrag()
		{
			// A zero-length ray from targetPoint can only report an L_FREEZE collider that already
			// sits at that point.
			if (Physics2D.Raycast (targetPoint.position, Vector2.down, 0, LayerMask.GetMask ("L_FREEZE")).transform) {
				if (Vector2.Distance (lastMousePosition, InputManager.Instance.GetMousePosition) > 0.00000001f) {
					// Cancelling a pending StopSound keeps the loop playing through pauses shorter
					// than 0.1 s.
					CancelInvoke ("StopSound");
					if (!ac.IsPlaying) {
						ac.Play ();
					}
				} else {
					if (ac.IsPlaying) {
						Invoke ("StopSound", 0.1f);
					}
				}
				lastMousePosition = InputManager.Instance.GetMousePosition;
			} else {
				Invoke ("StopSound", 0.1f);
			}
		}

		void StopSound()
		{
			ac.Stop ();
		}
	}
}
