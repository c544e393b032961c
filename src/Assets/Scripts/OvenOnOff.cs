/*
 * Turns an oven switch on or off on each click and drives the oven from it. Turning a switch on
 * only starts the oven when both linked switches, switch1 and switch2, are on: the oven sprites
 * swap, a beep plays, the looping hum starts, and a chicken in chickenRibs starts animating if the
 * door is closed. Turning it off always stops any chicken's cooking, smoke and sound, stops the
 * hum on this and both linked switches, and resets the two oven sprites. The after-beep plays only
 * if both linked switches are still on.
 */
namespace Zalmera
{
	using UnityEngine;
	
	public class OvenOnOff : MonoBehaviour {

		public AudioClip beep;
		public AudioClip beepAfter;
		public AudioClip loop;
		public AudioController loopAc;
		public OvenOnOff switch1;
		public OvenOnOff switch2;
		public Transform sprites;
		public Container chickenRibs;

		private PickController pc;
		private bool isOn;
		private AudioController ac;

		// Use this for initialization
		void Start () {

			pc = GetComponent<PickController>();
			
			pc.OnMouseDown += HandleOnMouseDown;

			// The loop is created once here, and the other switches stop it through switch1.loopAc
			// and switch2.loopAc, so every switch must have run Start before the first click.
			loopAc = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1, true, transform, true);
		}

		void HandleOnMouseDown ()
		{

			isOn = !isOn;
	
				if(isOn)
				{
					pc.GetComponent<Animator>().Play("On");
					
				
					// isOn has already been flipped above, so this reads the linked switches'
					// state as it stands after this click.
					if(switch1.isOn && switch2.isOn)
				{
						
						// This inverts each renderer rather than setting it, so the result depends
						// on the earlier state; the off branch sets children 0 and 1 explicitly.
						foreach(var item in sprites.GetComponentsInChildren<SpriteRenderer>())
						{
							item.enabled = !item.enabled;
						}
						
					SoundManager.Instance.Play(SoundManager.SoundType.Effect, beep ? beep.name : "no sound", 1, false, false, true, 0, transform, true);
					loopAc.Play();
						
						//--- if it is not empty
							if(chickenRibs.GetComponentInChildren<Chicken>() != null)
							{
									// The door is looked up under the container's parent, and an
									// open door keeps the chicken from starting.
									if(chickenRibs.transform.parent.GetComponentInChildren<DoorHandeler>().isOpen == false)
									{
										chickenRibs.GetComponentInChildren<Chicken>().StartAnimation ();
									
									}
							}
							
					}	

				}else{

					pc.GetComponent<Animator>().Play("Off");
					
					if(chickenRibs.GetComponentInChildren<Chicken>() != null)
					{		
						chickenRibs.GetComponentInChildren<Chicken>().StopCooking();
						chickenRibs.GetComponentInChildren<Chicken>().StopSmoke ();
						chickenRibs.GetComponentInChildren<Chicken>().StopSound();
					}

					if(switch1.isOn && switch2.isOn)
					{
                        SoundManager.Instance.Play(SoundManager.SoundType.Effect, beepAfter ? beepAfter.name : "no sound", 1, false, false, true, 0, transform, true);
              
                    }
							// All three loops stop whatever the linked switches' state is.
							loopAc.Stop();
							switch1.loopAc.Stop();
							switch2.loopAc.Stop();
				
					sprites.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					sprites.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				}
		
		}
		
	}
}
