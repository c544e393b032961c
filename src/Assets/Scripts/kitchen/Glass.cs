using UnityEngine;

namespace Zalmera
{
	//! A glass for milk or coffee (with a FoodElement): it breaks when dropped from high.
	public class Glass : MonoBehaviour
	{
		public AudioClip breaking;
		//! the broken glass; a Bottle gives it the sprite of the liquid it pours
		public SpriteRenderer broken_liquid;

		PickController pc;
		Sprite brokenEmpty;
		float height;

		void Start ()
		{
			pc = GetComponent<PickController> ();
			pc.OnMouseUp += HandleMouseUp;
			pc.OnHitGround += HandleGroundHit;
			brokenEmpty = broken_liquid.sprite;
		}

		void HandleMouseUp ()
		{
			height = transform.position.y;
		}

		void HandleGroundHit (Collision2D col)
		{
			if (height - transform.position.y > 3 && pc.GetComponentInParent<SoftEdgeCollider> () == null) {
				foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer> ()) {
					sr.enabled = false;
				}
				if (GetComponent<FoodElement> ().currentState == FoodState.Raw) {
					broken_liquid.sprite = brokenEmpty;
				}
				broken_liquid.enabled = true;
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, breaking ? breaking.name : "no sound", 1, false, false, true, 0, null, false);
				pc.BoxColliderObj.enabled = false;
				pc.enabled = false;
			}
		}
	}
}
