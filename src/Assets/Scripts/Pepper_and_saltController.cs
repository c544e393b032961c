/*
 * Animates a pepper and salt shaker while it is dragged over food. The first drag hit on a
 * FoodPepperSalt container tilts child 0 to 225 degrees, plays the particle system under it and
 * starts the optional loop, with alreadyCalled keeping this from repeating while hovering. A drag
 * frame with no hit or a mouse release undoes the tilt, the particles and the sound.
 */
namespace Zalmera
{
	using UnityEngine;
	
	public class Pepper_and_saltController : MonoBehaviour {

		public AudioClip loop;

		PickController pc;
		
		bool alreadyCalled = false;
		bool isOver = false;

		AudioController ac;
		
		void Start () {
			
			pc = GetComponent<PickController>();
			pc.OnMouseDragCollHit += HandleCollHit;
			pc.OnMouseUp  += HandleOnMouseUp;
			pc.OnMouseDragNoCollHit += HandleNoCollHit;

			if(loop != null)
			{
				// With no clip, ac stays null, which is why every Play and Stop call checks it.
				ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1, true, transform, true);
			}else{
				ac = null;
			}

		}
		
		void HandleCollHit ( Container con )
		{
			// isOver latches once food is hit, and hits on other containers do not clear it; only
			// HandleNoCollHit resets it.
			if(con.tagName == TagName.FoodPepperSalt)
			{
				isOver = true;
			}

			if(isOver == true && alreadyCalled == false)
			{
				pc.transform.GetChild(0).transform.eulerAngles = new Vector3(0,0,225);
				pc.transform.GetChild(0).GetChild(1).GetComponent<ParticleSystem>().Play();
				alreadyCalled = true;
				if(ac != null)
				{
					ac.Play();
				}
			}
		}
		
		void HandleNoCollHit()
		{
			pc.transform.GetChild(0).transform.eulerAngles = new Vector3(0,0,0);
			pc.transform.GetChild(0).GetChild(1).GetComponent<ParticleSystem>().Stop();
			isOver = false;
			alreadyCalled = false;
			if(ac != null)
			{
				ac.Stop();
			}
		}
		
		void HandleOnMouseDown ()
		{
			pc.transform.GetChild(0).transform.eulerAngles = new Vector3(0,0,225);
			pc.transform.GetChild(0).GetChild(1).GetComponent<ParticleSystem>().Play();
				
		}
		
		/// <summary>
		/// Release leaves isOver and alreadyCalled as they are, so they are cleared only by a drag
		/// frame with no hit.
		/// </summary>
		void HandleOnMouseUp ()
		{
			pc.transform.GetChild(0).transform.eulerAngles = new Vector3(0,0,0);
			pc.transform.GetChild(0).GetChild(1).GetComponent<ParticleSystem>().Stop();
			if(ac != null)
			{
				ac.Stop();
			}
		}
	}
}
