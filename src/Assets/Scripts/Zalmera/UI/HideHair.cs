namespace Zalmera
{
	using UnityEngine;

	/// <summary>
	/// When this picked item is accepted by a container tagged CharHat, hides the first child
	/// sprite of the owning character's hair container, and shows it again on removal.
	/// </summary>
	public class HideHair : MonoBehaviour
	{
		private PickController pc;

		void Start()
		{
			pc = GetComponent<PickController>();
			pc.OnWasAccepted += HandleWasAccepted;
			pc.OnWasRemoved += HandleWasRemoved;
		}

		void HandleWasAccepted(Container con)
		{
			if (con.tagName == TagName.CharHat)
			{
				con.GetComponentInParent<CharController>().Hair.container.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			}
		}

		void HandleWasRemoved(Container con)
		{
			if (con.tagName == TagName.CharHat)
			{
				con.GetComponentInParent<CharController>().Hair.container.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}
}
