using UnityEngine;
using UnityEngine.Events;
using System;

namespace Zalmera
{
	public class FoodItem : MonoBehaviour
	{

		/// <summary>
		/// This action will be called when there is a bite out of this and eat, Same as bite but this action only called if the item is not destroyed
		/// </summary>
		public Action<Container> OnFoodConsumedButNotDestroyed; 
		public UnityEvent onNotDestroyed;

		/// <summary>
		/// This action will be called when this is eated and destroyed
		/// </summary>
		public Action<Container> OnFoodConsumed; // OnFood Bitten

		public Transform targetSprite; // Parent
		public SpriteRenderer DontEatThis; // On last slot if this is not empty, dont eat this
		public bool shrink;
		public int stageCount = 2;

		public Sprite[] spriteStages; // List of sprites to either replace the sprite or shrink it
		public bool LeaveLast;						// Activate if you want the item to be visable after being consumed
		
		AudioController a_controler;
		public AudioClip eatSound;
		public bool playSound;

		Container lastColider;
		float shrinkUnit;
		PickController pc;
		bool canBeDestroyed;

		public bool oneBite; //play sound like a bite only play once after getting inside container
		

		void Start()
		{
			currentStage = 0;

			pc = GetComponent<PickController>();

			pc.OnMouseDragCollHit += HandleOnMouseDragCollHit;
			pc.OnMouseDragNoCollHit+= HandleOnMouseDragNoCollHit;
			pc.OnMouseUp += HandleOnMouseUp;

			// A non-empty spriteStages overrides the inspector stageCount.
			if (spriteStages.Length > 0)
				stageCount = spriteStages.Length;

			// For example, stageCount 2 gives 0.25 per bite, so scale 1 becomes 0.5 after both
			// bites.
			shrinkUnit = 1 / (float)(stageCount + 2);

			if(playSound)
				a_controler = SoundManager.Instance.Init(SoundManager.SoundType.Effect, eatSound.name,1f,true);
		}



		void HandleOnMouseDragCollHit (Container Hit)
		{
			// Unity's == reports a destroyed component as null, and these handlers stay subscribed
			// on pc.
			if (this == null)
				return;

			if (!this.enabled)
				return;
			
			// Only a change of hit container restarts the timer. ConsumeElement clears
			// lastColider, so staying over the mouth schedules the next bite.
			if(lastColider != Hit)
			{
				lastColider = Hit;
				CancelInvoke("ConsumeElement");

				if(Hit.tagName == TagName.CharMouth)
				{
					Invoke("ConsumeElement", shrink? 0.8f:1f);
				}
			}
		}

		void HandleOnMouseDragNoCollHit ()
		{

			if (this == null)
				return;

			if (!this.enabled)
				return;

			lastColider = null;
			CancelInvoke("ConsumeElement");
			if(playSound && a_controler.IsPlaying)
				a_controler.Stop();
		}

		void HandleOnMouseUp ()
		{
			if (this == null)
				return;

			if (!this.enabled)
				return;

			HandleOnMouseDragNoCollHit();
			if(canBeDestroyed)
				pc.SelfDestroy();


			if(playSound && a_controler.IsPlaying)
				a_controler.Stop();
		}

		public int currentStage { get; set;}
		public void ConsumeElement()
		{
			// Below stageCount each call is a bite, and the call at stageCount is the final step.
			// currentStage rises on every call, so the final step runs once.
			if (currentStage  > stageCount)
				return;

			if (currentStage  < stageCount)
			{
				Debug.Log (currentStage);
				// If shrink mode
				if(shrink)
				{
					// z scale is forced to 0 here.
					targetSprite.localScale = new Vector3(targetSprite.localScale.x - shrinkUnit, targetSprite.localScale.y - shrinkUnit,0);
					// play Sound
					if(playSound && !a_controler.IsPlaying)
						a_controler.Play();
				}
				else
				{
					targetSprite.GetComponent<SpriteRenderer>().sprite = spriteStages[currentStage];
					if(currentStage == stageCount - 1 && LeaveLast)
					{
						if (OnFoodConsumedButNotDestroyed != null)
							OnFoodConsumedButNotDestroyed(lastColider);
						if (onNotDestroyed != null)
							onNotDestroyed.Invoke();
						
						if(playSound && a_controler.IsPlaying)
						{
							// playSound is turned off so later calls never restart the sound.
							playSound = false;
							a_controler.Stop();
						}
					}
					else if(playSound && !a_controler.IsPlaying)
					{
						a_controler.Play();
					}
				}
			}
			else if (DontEatThis != null)
			{
				if(playSound && a_controler.IsPlaying)
				{
					playSound = false;
					a_controler.Stop();
				}
				if (onNotDestroyed != null)
					onNotDestroyed.Invoke();
				
				if (OnFoodConsumedButNotDestroyed != null)
					OnFoodConsumedButNotDestroyed(lastColider);

			}
			else if (!LeaveLast)
			{ 
				if(playSound && a_controler.IsPlaying)
				{
					playSound = false;
					a_controler.Stop();
				}

				// Only hides the sprite. The item is destroyed on the next mouse up.
				targetSprite.gameObject.SetActive(false);
				canBeDestroyed = true;

				if(a_controler != null && !a_controler.IsPlaying && oneBite)
				{
					oneBite = false;
					a_controler.Play();
					Invoke ("StopSnd", a_controler.SoundClip.length);
				}

                if (OnFoodConsumed != null)
                    OnFoodConsumed(lastColider);
            }

			currentStage ++;
			lastColider = null;
		}

		void StopSnd()
		{
			a_controler.Stop();
		}
	}
}
