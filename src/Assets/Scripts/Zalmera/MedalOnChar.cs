/*
 * Shows the medal on the character and hides it on the frame when it is accepted into a
 * CharAccesory container, and does the reverse when it is removed from one.
 */
using UnityEngine;

namespace Zalmera{
public class MedalOnChar : MonoBehaviour {

	public SpriteRenderer onChar;
	public SpriteRenderer onFrame;
	 PickController pc;
	void Start(){
		pc = GetComponent<PickController> ();

		pc.OnWasAccepted += HandleAccepted;
		pc.OnWasRemoved += HandleRemoved;
	}
	void HandleAccepted (Container con)
	{
		if (con.tagName == TagName.CharAccesory) {
			onChar.enabled = true;
			onFrame.enabled = false;
		}
	}
	void HandleRemoved (Container con)
	{
		if (con.tagName == TagName.CharAccesory) {
			onChar.enabled = false;
			onFrame.enabled = true;
		}
	}
}
}
