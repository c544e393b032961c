/*
 * Drives the hearts menu through the animator bool isVisible, fed by EventsManager events that
 * OnDestroy unsubscribes. Showing forces it visible and hides it after three seconds, and a gift
 * box click toggles it, scheduling a hide whenever the toggle leaves it visible.
 */
namespace Zalmera
{
	using UnityEngine;
	using UnityEngine.UI;

	public class UIHeartsMenu : MonoBehaviour
	{

		private bool isVisible;
		private Animator animator;

		void Start()
		{
			animator = GetComponent<Animator>();

			EventsManager.Instance.OnLoadScene += HandleLoadScene;
			EventsManager.Instance.OnClickGiftBox += HandleClickGiftBox;
			EventsManager.Instance.OnShowHeartsMenu += HandleShowHeartsMenu;
		}

		void OnDestroy()
		{
			EventsManager.Instance.OnLoadScene -= HandleLoadScene;
			EventsManager.Instance.OnClickGiftBox -= HandleClickGiftBox;
			EventsManager.Instance.OnShowHeartsMenu -= HandleShowHeartsMenu;
		}

		void HandleLoadScene(Scene.Type scene)
		{
			// The enum's default value hides the menu by collapsing its scale to zero.
			if (scene == default(Scene.Type))
			{
				transform.localScale = Vector3.zero;
			}
			else
			{
				transform.localScale = Vector3.one;
			}
		}

		public void HandleShowHeartsMenu()
		{
			CancelInvoke("SetAnimation");
			isVisible = true;
			animator.SetBool("isVisible", isVisible);
			Invoke("SetAnimation", 3);
		}

		public void HandleClickGiftBox()
		{
			CancelInvoke("SetAnimation");
			SetAnimation();

			if (isVisible)
			{
				Invoke("SetAnimation", 3);
			}

		}

		void SetAnimation()
		{
			isVisible = !isVisible;
			animator.SetBool("isVisible", isVisible);
		}
	}
}
