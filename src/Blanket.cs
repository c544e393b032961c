/*
 * Shows the blanket sprite while this object's Container holds something and hides it once the
 * object is removed.
 */
using UnityEngine;

namespace Zalmera
{
	public class Blanket : MonoBehaviour 
	{
		public SpriteRenderer blanket;
		Container con;
		public bool dontFixPosition;
		// Use this for initialization
		void Start () 
		{
			con = GetComponent<Container>();
			con.OnReceivedObject += HandleAccepted;
			con.OnRemovedObject += HandleRemoved;
		}

		void HandleAccepted (PickController pc)
		{
			blanket.enabled = true;
			// Only when dontFixPosition is set, the received character is offset by size class:
			// teens to local x -0.5, children to -0.7.
			if (dontFixPosition) {
				if (pc.GetComponent<CharController> ().CharType == CharController.CharacterType.TEENBOY ||
				   pc.GetComponent<CharController> ().CharType == CharController.CharacterType.TEENGIRL) {
					pc.transform.localPosition = new Vector3 (-0.5f, 0, 0);
				} else if (pc.GetComponent<CharController> ().CharType == CharController.CharacterType.GIRL ||
					pc.GetComponent<CharController> ().CharType == CharController.CharacterType.BOY) {
					pc.transform.localPosition = new Vector3 (-0.7f, 0, 0);
				}
			}
		}

		void HandleRemoved (PickController pc)
		{
			blanket.enabled = false;
		}
	}
}
