/*
 * Turns mouse input on this character's PickController into control of the shared EmotionManager
 * menu. A press starts a hold timer and counts taps in the manager. A drag opens the menu after a
 * still one-second hold or a second tap on the same character, and release hides the menu and
 * detaches the manager. Start also sorts the faces by name.
 */
using UnityEngine;

namespace Zalmera
{
	public class Emotion : MonoBehaviour
	{
		public Sprite[] faces;

		public SpriteRenderer characterHead; // Head character
		public SpriteRenderer characterFace; // Face Character
		
		public Container hairContainer;
		float longPressTime;
		PickController pc;
		Vector3 startMousePos;
		float startTime;
		bool canShow;


		void Start()
		{
			pc = base.GetComponent<PickController>();
			
			pc.OnMouseDown += HandleMouseDown;
			pc.OnMouseDrag += HandleMouseDrag;
			pc.OnMouseUp += HandleMouseUp;
			SortFaces();
			longPressTime = 1f;
		}

		/// <summary>
		/// Tapping a character other than the last one clears the count after 0.2 s and disables
		/// tap-opening; a 0.5 s reset is always scheduled as well.
		/// </summary>
		void HandleMouseDown()
		{
			startTime = Time.time;

			if(EmotionManager.Instance.selectedCharacter != null)
				EmotionManager.Instance.transform.parent = EmotionManager.Instance.selectedCharacter.transform;


			// hit this character two times only
			EmotionManager.Instance.clicked ++;
			if (EmotionManager.Instance.lastCharacterClicked != InputManager.Instance.TopMost)
			{ 
				Invoke("CancleDoubleTap", 0.2f);
				canShow = false;
			}
			else
			{
				canShow = true;
			}

			EmotionManager.Instance.lastCharacterClicked = InputManager.Instance.TopMost;

			Invoke("CancleDoubleTap", 0.5f);

			startMousePos = InputManager.Instance.GetMousePosition;
			EmotionManager.Instance.holding = true;
		}
		
		void HandleMouseDrag()
		{
			// The hold branch needs longPressTime exceeded with the pointer still within 0.1 of
			// the press point, and the menu opens only when another character, or none, is
			// selected.
			EmotionManager.Instance.SetSortingLayerTo("S_DRAG", 1100);

			// on long press or two taps
			if((startTime + longPressTime < Time.time) && Vector2.Distance(startMousePos, InputManager.Instance.GetMousePosition) <= 0.1f || (EmotionManager.Instance.clicked >= 2 && canShow) )
			{
				// if not same character selected
				if(EmotionManager.Instance.selectedCharacter != this.GetComponent<CharController>() || EmotionManager.Instance.selectedCharacter == null)
				{
					EmotionManager.Instance.transform.parent = this.GetComponent<CharController>().transform;
					// show menu
					EmotionManager.Instance.ShowMenu(this.GetComponent<CharController>(), this.GetComponent<CharController>().transform.position);
				}
			}
		}
		
		void HandleMouseUp()
		{
			EmotionManager.Instance.holding = false;
			EmotionManager.Instance.HideAfter();
			EmotionManager.Instance.SetSortingLayerTo("S_DRAG", 1100);
			EmotionManager.Instance.transform.parent = null;
		}

		void CancleDoubleTap()
		{
			EmotionManager.Instance.clicked = 0;
		}


		// ========================= FACES ============================

		void SortFaces()
		{
			// Names are compared as strings, so "face10" sorts before "face2".
			System.Array.Sort (faces, cmpFacesName);
		}
		
		// Sort by name
		int cmpFacesName(Sprite a, Sprite b)
		{
			return a.name.CompareTo(b.name);
		}
	}
}
