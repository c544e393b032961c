namespace Zalmera
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// A wrapped gift that unwraps when held still while dragged. While the pointer moves less than
	/// 0.1 units between drag callbacks, still time accumulates and the gift jiggles near upright.
	/// After more than 1.4 seconds still, Swap releases the drag, blocks input for one frame and
	/// shows the original object at this position with physics on. This object is then deactivated
	/// on the next frame.
	/// </summary>
	public class WrappedGift : MonoBehaviour
	{
		[HideInInspector]
		public GameObject original;
		private PickController pc;
		private float NonMove;
		private float lastTime;
		private Vector3 last;

		private float Angle;
		private bool right = false;
		public AudioClip clip;

		public void Swap()
		{
			pc.MouseUp();
			InputManager.Instance.Disable = true;
			StartCoroutine(wait_frame());
			original.SetActive(true);
			original.transform.position = this.transform.position;

			PickController opc = original.GetComponent<PickController>();
			opc.RigidbodyObj.isKinematic = false;
			opc.SetSpritesSortingOrders();
		}

		IEnumerator wait_frame(){
			yield return null;
			InputManager.Instance.Disable = false;
			this.gameObject.SetActive(false);
		}

		void Dragg()
		{
			// Skips drag callbacks after wait_frame has deactivated the object.
			if (!this.gameObject.activeInHierarchy) return;

			if (Vector2.Distance(last, InputManager.Instance.GetMousePosition) < 0.1f)
			{
				// Adds the time since the previous callback, so at 60 fps unwrapping takes about
				// 84 still frames.
				NonMove += Time.time - lastTime;
				Angle = Random.Range(-2f, 2f);

				// Euler z runs from 0 to 360, so this keeps the jiggle within 9 degrees of upright
				// and snaps back otherwise.
				if ((transform.eulerAngles.z < 9) || (transform.eulerAngles.z > 351))
				{
					transform.Rotate(0f, 0f, Angle);
				}
				else
				{
					transform.localRotation = Quaternion.identity;
				}
			}
			else
			{

				NonMove = 0;
			}

			if (NonMove > 1.4f)
			{
				SoundManager.Instance.Play(SoundManager.SoundType.Effect , "unwrap_gift");
				Swap();
				transform.localRotation = Quaternion.identity;
			}
			lastTime = Time.time;
			last = InputManager.Instance.GetMousePosition;
		}

		void Down()
		{
			// Each new press resets the still timer and baseline, so a still period never carries
			// over between drags.
			NonMove = 0;
			
			last = InputManager.Instance.GetMousePosition;
			lastTime = Time.time;
		}

		void Up()
		{
			transform.localRotation = Quaternion.identity;
		}

		void Awake()
		{
			Help.FillComponent<PickController>(gameObject, ref pc);
			pc.OnMouseDrag += Dragg;
			pc.OnMouseDown += Down;
			pc.OnMouseUp += Up;
		}

	}
}
