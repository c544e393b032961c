/*
 * Runs a sink with two tap handles, each clicked to toggle its own flag and swap its sprites.
 * Water particles and the loop sound run while either tap is on. Turning one tap off stops them
 * only if the other is also off.
 */
namespace Zalmera
{
	using UnityEngine;
	
	public class SinkTap : MonoBehaviour {

		public PickController leftSink;
		public PickController rightSink;
		public AudioClip loop;

		public ParticleSystem ps;
		public SpriteRenderer[] masks;

		PickController pc;
		public bool isOnLeft;
		public bool isOnRight;
		public bool isOn;
		AudioController ac;
		
		// Use this for initialization
		void Start () {
			
			pc = GetComponent<PickController>();

			if(loop != null)
			{
				ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, loop ? loop.name : "no sound", 1, true, transform, true);
			}else{
				ac = null;
			}
		
			leftSink.OnMouseDown += HandleLeftSink;
			rightSink.OnMouseDown += HandleRightSink;
		}

		void SwitchSprites(PickController pc)
		{
			// This inverts every renderer under the handle, so a handle with one of its two
			// sprites enabled swaps between them.
			foreach (var item in pc.GetComponentsInChildren<SpriteRenderer>()) 
			{
				item.enabled = !item.enabled;
			}
		}
		
		void HandleLeftSink ()
		{
		
			isOnLeft = !isOnLeft;
			SwitchSprites(leftSink);

			if(isOnLeft == true)
			{
				// The IsPlaying check keeps the loop from restarting when the other tap already
				// has it running.
				if(ac != null && ac.IsPlaying == false)
				{
					ac.Play();
				}
				ps.Play();
				
			}else{
				
				if(isOnRight == false)
				{
					if(ac!= null && ac.IsPlaying == true)
					{
						ac.Stop();
					}
					ps.Stop();
				}
				
			}

		}
		
		void HandleRightSink ()
		{
	
			isOnRight = !isOnRight;
			SwitchSprites(rightSink);

			if(isOnRight == true)
			{
				if(ac != null && ac.IsPlaying == false)
				{
					ac.Play();
				}
				ps.Play();
				
			}else{
				
				if(isOnLeft == false)
				{
					if(ac != null && ac.IsPlaying == true)
					{
						ac.Stop();
					}
					ps.Stop();
				}
				
			}
		}
	}
}
