using UnityEngine;

namespace Zalmera
{
	// The emotion menu, shown beside the character that was long pressed or double tapped.
	public class EmotionManager : MonoBehaviour
	{
		public static EmotionManager Instance;

		public GameObject menu;
		public Vector3 offset;
		public float hideDelay = 3f;

		public CharController selectedCharacter;
		public PickController lastCharacterClicked;
		public int clicked;
		public bool holding;

		void Awake()
		{
			Instance = this;
			menu.SetActive(false);
		}

		public void ShowMenu(CharController character, Vector3 position)
		{
			CancelInvoke("HideEmotionUI");
			selectedCharacter = character;
			transform.position = position + offset;
			menu.SetActive(true);
		}

		public void HideEmotionUI()
		{
			CancelInvoke("HideEmotionUI");
			selectedCharacter = null;
			menu.SetActive(false);
		}

		public void HideAfter()
		{
			if (!holding && menu.activeSelf)
			{
				CancelInvoke("HideEmotionUI");
				Invoke("HideEmotionUI", hideDelay);
			}
		}

		public void SetSortingLayerTo(string sortingLayer, int order)
		{
			foreach (Renderer r in menu.GetComponentsInChildren<Renderer>(true))
			{
				r.sortingLayerName = sortingLayer;
				r.sortingOrder = order;
			}
		}
	}
}
