/*
 * Each click toggles the fan Animator between its Play and Default states, starting with Play.
 */
using UnityEngine;

namespace Zalmera{
public class PropOnOff : MonoBehaviour {
	public UnityEngine.Animator fan;
	PickController pc;
	bool isOn;
	void Start(){
		pc = GetComponent<PickController> ();
		pc.OnMouseDown += HandleMouseDown;
	}
	void HandleMouseDown ()
	{

		isOn = !isOn;
		if (isOn) {
			fan.Play ("Play");
		} else {
			fan.Play ("Default");
		}
	}
}
}
