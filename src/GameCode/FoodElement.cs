/*
 * While the object is dragged, a zero-length raycast at offset from it looks for a Container
 * tagged CharMouth. While it stays over one, Consume runs every consumeInterval, lowering
 * currentState by one and showing foodStates at the new index. Leaving the mouth or releasing
 * cancels the pending bite.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zalmera
{
	public class FoodElement : MonoBehaviour
	{
		public Action OnConsumed;

		PickController pc;
		Container mouth;
		bool alreadyCalled;

		public AudioClip sound;
		[Tooltip("Offset the detection point of mouth from the middle ")]
		public Vector2 offset;
		public float consumeInterval;
		public LayerMask layerMask;

		[Tooltip("Destroy the object if it is consumed")]
		public bool destroyIfStageZero;

		[Tooltip("Type the state that you want it to start with 0 means its empty ")]
		public int currentState;
		[Tooltip("The sprite that will be changed each interval")]
		public SpriteRenderer foodSprite;
		[Tooltip("The sprites that will be replacing the sprite from foodSprite")]
		public List<Sprite> foodStates;


		// Use this for initialization
		void Start()
		{
			pc = GetComponent<PickController>();

			pc.OnMouseDrag += HandleMouseDrag;
			pc.OnMouseUp += HandleMouseUp;
		}

		// Mouse Handle.
		void HandleMouseDrag()
		{		
			RaycastHit2D hit = Physics2D.Raycast((Vector2)transform.position + offset, Vector2.down, 0, layerMask);
			if(hit.transform != null && (hit.transform.GetComponent<Container>() != null && hit.transform.GetComponent<Container>().tagName == TagName.CharMouth))
			{
				mouth = hit.transform.GetComponent<Container>();
			}
			else
			{
				mouth = null;
			}

			if(mouth != null)
			{
				// alreadyCalled keeps one bite pending at a time; Consume clears it so the next
				// drag frame schedules the next bite, and at state 0 none is scheduled.
				if(alreadyCalled == false)
				{
					alreadyCalled = true;
					if(currentState > 0)
						Invoke("Consume", consumeInterval);
				}
			}
			else
			{
				StopDrinking();
			}
		}


		void HandleMouseUp()
		{
			StopDrinking();
		}

		/// <summary>
		/// From state 3 a bite shows foodStates[2]. Reaching FoodState.Raw with destroyIfStageZero
		/// plays the sound and destroys the object without firing OnConsumed.
		/// </summary>
		void Consume()
		{
			currentState -= 1;

			// normal bite.
			if(currentState == FoodState.Raw && destroyIfStageZero)
			{
				SoundManager.Instance.Play(SoundManager.SoundType.Effect, sound != null ? sound.name : "no sound");
				pc.SelfDestroy();
				return;
			}
			else if (currentState >= 0)
			{
				foodSprite.sprite = foodStates[currentState];
				SoundManager.Instance.Play(SoundManager.SoundType.Effect, sound != null ? sound.name : "no sound");
			}


			alreadyCalled = false;

			if (OnConsumed != null)
			{
				OnConsumed();
			}

		}

		void StopDrinking()
		{
			CancelInvoke("Consume");
			alreadyCalled = false;
		}

		/// <summary>
		/// Sets the stageto.
		/// </summary>
		/// <param name="stageNr">Choose the stage number "0 is for no food" </param>
		public void SetStageto(int stageNr)
		{
			// stageNr must be a valid index into foodStates.
			currentState = stageNr;
			foodSprite.sprite = foodStates[currentState];
		}


	}
}
