/*
 * Marks a destination for a gift. Start registers it with GameManager, hides the object and
 * creates activeSprites, so Bring relies on Start having run first. Bring shows the object, hides
 * and remembers its enabled sprites, then slides the carried object onto this position over about
 * one second. On arrival, Unlocked restores the sprites and unlocks GarageSeeds only when the
 * prefab passed in is ob, and the carried object is destroyed.
 */
namespace Zalmera
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using System;

	public class GiftPlace : MonoBehaviour
	{
		public GameObject ob;
		private List<SpriteRenderer> activeSprites;

		public Action done;

		IEnumerator BringAnim(GameObject obj, GameObject giftPrefab)
		{
			Vector3 cameraStartPosition = Camera.main.transform.position;

			Vector3 endPosition = Vector3.zero;

			if (ob.GetComponent<GiftItem>().position == GiftItem.GiftPosition.Left)
			{
				endPosition = new Vector3(GetMaxPosition(true), Camera.main.transform.position.y, Camera.main.transform.position.z);
			}
			else
			{
				endPosition = new Vector3(GetMaxPosition(false), Camera.main.transform.position.y, Camera.main.transform.position.z);
			}

			Vector3 start = obj.transform.position;
			// The slide runs as its own coroutine; this one ends after one frame.
			StartCoroutine(GoToPostion(obj.transform, start, this.transform.position, true, obj, giftPrefab));

			yield return null;
		}

		public void Bring(GameObject obj, GameObject giftPrefab)
		{
			this.gameObject.SetActive(true);

			foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>())
			{
				if (sprite.enabled == true)
				{
					activeSprites.Add(sprite);
					sprite.enabled = false;
				}
			}
			StartCoroutine(BringAnim(obj, giftPrefab));
		}

		public void Unlocked(GameObject obj)
		{
			if (ob == obj)
			{
				this.transform.localScale = Vector3.one;

				foreach (SpriteRenderer sprite in activeSprites)
				{
					sprite.enabled = true;
				}

				if (obj.GetComponent<GarageSeeds>() != null)
				{
					obj.GetComponent<GarageSeeds>().isLocked = false;
				}

				this.gameObject.SetActive(true);
			}


		}

		void Start()
		{
			GameManager.Instance.Places.Add(this);
			this.gameObject.SetActive(false);
			activeSprites = new List<SpriteRenderer>();
		}

		IEnumerator GoToPostion(Transform what, Vector3 start, Vector3 to, bool destroy = false, GameObject obj = null, GameObject giftPrefab = null)
		{
			float i = 0;

			while (i < 1f)
			{
				// Progress grows by frame time, so the slide takes about one second, roughly 60
				// frames at 60 fps. Lerp clamps any overshoot past 1.
				i += Time.deltaTime / 1;

				what.position = Vector3.Lerp(start, to, i);

				yield return null;
			}

			if (destroy)
			{
				Unlocked(giftPrefab);
				Destroy(obj);
			}
		}

		/// <summary>
		/// Returns the camera x nearest the selected scene's left or right edge while keeping the
		/// view inside it. For example, with leftX -10 and a width of 8, -10 + 0.1 + 4 gives -5.9.
		/// With no matching scene, both edges stay 0.
		/// </summary>
		private float GetMaxPosition(bool left)
		{
			float leftX = 0;
			float rightX = 0;

			foreach (Scene scene in ScreenManager.Instance.Scenes)
			{
				if (ScreenManager.Instance.SelectedScene == scene.currentScene)
				{
					leftX = scene.Left.transform.position.x;
					rightX = scene.Right.transform.position.x;
				}
			}

			if (left)
			{
				return leftX + .1f + (Camera2D.Instance.Width / 2);
			}
			else
			{
				return rightX - .1f - (Camera2D.Instance.Width / 2);
			}
		}
	}
}
