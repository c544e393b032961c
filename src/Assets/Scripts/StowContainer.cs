namespace Zalmera
{
	using UnityEngine;
	
	//--- the stove: its knob lights the burners and cooks what is on them
	public class StowContainer : MonoBehaviour {

		public PickController knob;
		public SpriteRenderer[] flames;
		public AudioClip loop;

		public bool isOn { get; set; }

		AudioController ac;

		// Use this for initialization
		void Start () {

			knob.OnMouseDown += HandleMouseDown;

			ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1, true, transform, true);
		}

		void HandleMouseDown ()
		{
			isOn = !isOn;

			foreach(var item in flames)
			{
				item.enabled = isOn;
			}

			if(isOn)
			{
				ac.Play();
			}else{
				ac.Stop();
			}

			foreach(var con in GetComponentsInChildren<Container>())
			{
				if(con.tagName != TagName.Stove)
				{
					continue;
				}

				foreach(var egg in con.GetComponentsInChildren<Egg>())
				{
					if(isOn)
					{
						egg.CallCooking();
					}else{
						egg.StopCooking();
						egg.StopOverCooking();
					}
				}

				foreach(var chicken in con.GetComponentsInChildren<Chicken>())
				{
					if(isOn)
					{
						chicken.StartAnimation();
					}else{
						chicken.StopCooking();
						chicken.StopSmoke();
						chicken.StopSound();
					}
				}
			}
		}
	}
}
