/*
 * Breaks a soup bowl that falls too far onto a hard surface. The height is recorded on release,
 * and a ground hit more than 3 units lower, with no SoftEdgeCollider above the bowl, breaks it:
 * the sprite is swapped, a sound plays, the bowl becomes unpickable, and the breaking container's
 * collider is enabled.
 */
namespace Zalmera
{
	using UnityEngine;

	public class SoupBowl : MonoBehaviour
	{

		public AudioClip breaking;
		public Sprite broken;
		public Container breakingContainer;

		PickController pc;
		float height;

		// Use this for initialization
		void Start ()
		{
			pc = GetComponent<PickController> ();
			pc.OnMouseUp += HandleMouseUp;
			pc.OnHitGround += HandleGroundHit;
		}

		void HandleMouseUp ()
		{
			height = transform.position.y;
		}

		void HandleGroundHit (Collision2D col)
		{


			// For example, a bowl released at y 5 that lands at y 1.5 has fallen 3.5, which is
			// enough to break it.
			if (height - transform.position.y > 3) {
			

				if (pc.GetComponentInParent<SoftEdgeCollider>() == null) {

					pc.GetComponentInChildren<SpriteRenderer> ().sprite = broken;
					SoundManager.Instance.Play (SoundManager.SoundType.Effect, breaking ? breaking.name : "no sound", 1, false, false, true, 0, null, false);
					pc.BoxColliderObj.enabled = false;
					pc.enabled = false;
					breakingContainer.GetComponent<BoxCollider2D>().enabled = true;
				}
			}

		}
	}
}
