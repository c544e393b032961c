namespace Zalmera
{
	using UnityEngine;
	
	public class Egg : MonoBehaviour {

		public Sprite cookedSprite;
		public Sprite overCookedSprite;
		public AudioClip cookSound;
		public ParticleSystem ps;

		public bool cooked { get; set; }

		SpriteRenderer sr;
		Animator anim;
		AudioController ac;

		// Use this for initialization
		void Start () {

			sr = GetComponentInChildren<SpriteRenderer>();
			anim = GetComponent<Animator>();

			GetComponent<PickController>().OnWasAccepted += HandleAccepted;
			GetComponent<PickController>().OnWasRemoved += HandleRemoved;

			ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, cookSound ? cookSound.name : "no sound", 1f, true, transform, true);
		}

		//--- put into a pan that is on a burning stove: it cooks; taken out: it stops
		void HandleAccepted (Container con)
		{
			StowContainer stove = con.GetComponentInParent<StowContainer>();
			if(con.tagName == TagName.EggPan && stove != null && stove.isOn)
			{
				CallCooking();
			}
		}

		void HandleRemoved (Container con)
		{
			if(con.tagName == TagName.EggPan)
			{
				StopCooking();
				StopOverCooking();
			}
		}

		//--- the pan is on a burning stove: it cooks, then burns if left there
		public void CallCooking ()
		{
			ac.Play();
			ps.Play();
			Invoke(cooked ? "OverCooking" : "Cooking", 5f);
		}

		void Cooking ()
		{
			sr.sprite = cookedSprite;
			cooked = true;
			Invoke("OverCooking", 5f);
		}

		void OverCooking ()
		{
			sr.sprite = overCookedSprite;
		}

		public void StopCooking ()
		{
			CancelInvoke("Cooking");
			ps.Stop();
			ac.Stop();
		}

		public void StopOverCooking ()
		{
			CancelInvoke("OverCooking");
		}

		public void Flipping ()
		{
			anim.Play("Flip");
		}

		public void StopFlipping ()
		{
			anim.Play("Idle");
		}
	}
}
