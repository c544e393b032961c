/*
 * Plays the Animator's Blinking state every 4, 5 or 6 whole seconds, and each play schedules the
 * next.
 */
using UnityEngine;

namespace Zalmera{
public class GrandpaBlinking : MonoBehaviour {

	Animator blinking;
	// Use this for initialization
	void Start () {

		blinking = GetComponent<Animator> ();
		Invoke ("startAnimation", Random.Range(4,7));
	}
	
	void startAnimation(){

		blinking.Play ("Blinking");
		Invoke ("startAnimation", Random.Range(4,7));
	}
}
}
