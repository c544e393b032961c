namespace Zalmera
{
	using UnityEngine;

	/// <summary>
	/// When this object's Container receives an object carrying a CharController, deactivates that
	/// character's feet container, and reactivates it when the object is removed.
	/// </summary>
	public class HideShoe : MonoBehaviour
	{
		private Container con;

		void Start()
		{
			con = GetComponent<Container>();
			con.OnReceivedObject += HandleRecievedObject;
			con.OnRemovedObject += HandleRemovedObject;
		}

		void HandleRecievedObject(PickController pc)
		{
			if (pc.GetComponent<CharController>() != null)
				pc.GetComponent<CharController>().Feet.container.gameObject.SetActive(false);
		}

		void HandleRemovedObject(PickController pc)
		{
			if (pc.GetComponent<CharController>() != null)
				pc.GetComponent<CharController>().Feet.container.gameObject.SetActive(true);
		}
	}
}
