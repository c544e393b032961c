/*
 * Runs a pickable blanket that can be laid on a kids' bed. Start records the scale of the blanket
 * and of each child, so a discard can restore them. Laying it in a BlanketBedKids container
 * switches to the on-bed collider, activates both sleeping spots and hides the sitting ones.
 * Taking it off reverses this. While either sleeping spot holds someone, the blanket's collider is
 * disabled.
 */
using UnityEngine;

namespace Zalmera
{
	public class BlanketOnBad : MonoBehaviour 
	{
		public float onBedOffsetX;
		public float onBedOffsetY;
		public float onBedsizeX;
		public float onBedsizeY;
		public float inHandOffsetX;
		public float inHandOffsetY;
		public float inHandsizeX;
		public float inHandsizeY;
		public SpriteRenderer blanketOnBed;
		public SpriteRenderer blanketInCloset;
		public SpriteRenderer blanketCovered;
		public GameObject sleeping2;
		public GameObject sleeping;
		public Container sitting1;
		public Container sitting2;
		PickController pc;
		public AudioClip cowered;
		Vector3 [] localScaleArray;
		Vector3 defaultLocalScale;


		void Start ()
		{
			pc = GetComponent<PickController>();
			// The array is sized by the child count at Start, and HandleDiscard indexes it by the
			// current child count, so children must not be added later.
			localScaleArray = new Vector3[pc.transform.childCount];
			pc.OnMouseDown += HandleMouseDown;
			pc.OnWasAccepted += HandleWasAccepted;
			pc.OnWasRemoved += HandleWasRemoved;
			pc.OnWasDiscarded += HandleDiscard;
			sleeping2.GetComponent<Container>().OnRemovedObject += HandleRemoved2;
			sleeping2.GetComponent<Container>().OnReceivedObject += HandleAccepted2;
			sleeping.GetComponent<Container>().OnReceivedObject += HandleAccepted;
			sleeping.GetComponent<Container>().OnRemovedObject += HandleRemoved;
			for(int i = 0; i < pc.transform.childCount; i++)
			{
				localScaleArray[i] = pc.transform.GetChild(i).localScale;
			}
			defaultLocalScale = pc.transform.localScale;
		}

		void HandleDiscard (Container con)
		{
			for(int i = 0; i < pc.transform.childCount; i++)
			{
				print("itt");
				pc.transform.GetChild(i).localScale = localScaleArray[i];
			}
			pc.transform.localScale = defaultLocalScale;
			HandleMouseDown();
		}

		void HandleWasAccepted (Container con)
		{
			if (con.tagName == TagName.BlanketBedKids) {
				// If anyone is already sitting on the bed, the container discards the blanket.
				// Then the scales are restored and only the in-closet sprite is shown.
				if ( ! sitting1.IsEmpty || ! sitting2.IsEmpty ) 
				{
					con.Discard(pc);
					HandleDiscard(con);
				   return;
				}
				blanketOnBed.enabled = true;
				blanketInCloset.enabled = false;
				pc.GetComponent<BoxCollider2D> ().offset = new Vector2 (onBedOffsetX, onBedOffsetY);
				pc.GetComponent<BoxCollider2D> ().size = new Vector2 (onBedsizeX, onBedsizeY);
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, cowered? cowered.name : "no sound", 1.0f, false, false, true);
				sleeping2.SetActive(true);
				sleeping.SetActive(true);
				sitting1.gameObject.SetActive(false);
				sitting2.gameObject.SetActive(false);
			}
		}

		void HandleWasRemoved (Container con)
		{
			if (con.tagName == TagName.BlanketBedKids) {
				blanketOnBed.enabled = true;
				blanketInCloset.enabled = false;
				// When the blanket leaves the bed, it gets the in-hand collider box back and the
				// sitting spots reappear.
				pc.GetComponent<BoxCollider2D> ().offset = new Vector2 (inHandOffsetX, inHandOffsetY);
				pc.GetComponent<BoxCollider2D> ().size = new Vector2 (inHandsizeX, inHandsizeY);
				sleeping2.SetActive(false);
				sleeping.SetActive(false);
				sitting1.gameObject.SetActive(true);
				sitting2.gameObject.SetActive(true);

			}
		}
		
		void HandleAccepted2 (PickController pick)
		{
			pc.GetComponent<BoxCollider2D>().enabled = false;
			sitting1.gameObject.SetActive(false);
			sitting2.gameObject.SetActive(false);
		}
		
		void HandleAccepted (PickController pick)
		{
			pc.GetComponent<BoxCollider2D>().enabled = false;
			sitting1.gameObject.SetActive(false);
			sitting2.gameObject.SetActive(false);
		}

		void HandleRemoved (PickController pick)
		{
			// The collider returns only once the other sleeping spot is also empty, so both spots
			// must be vacant before the blanket can be picked again.
			if(sleeping2.GetComponent<Container>().IsEmpty)
			{
				pc.GetComponent<BoxCollider2D>().enabled = true;
			}
		}

		void HandleRemoved2 (PickController pick)
		{
			if(sleeping.GetComponent<Container>().IsEmpty)
			{
				pc.GetComponent<BoxCollider2D>().enabled = true;
			}
		}

		/// <summary>
		/// Shows only the in-closet sprite. HandleDiscard reuses this to reset the blanket's look.
		/// </summary>
		void HandleMouseDown ()
		{
			blanketOnBed.enabled = false;
			blanketInCloset.enabled = true;
			blanketCovered.enabled = false;
		}

	}
}
