/*
 * Makes child picks usable only while this object is toggled on. Start disables them, and each
 * click flips isOn, then either enables all picks or disables all but this object's own.
 */
using UnityEngine;

namespace Zalmera {
	public class DisablingEnablingPicks : MonoBehaviour {

		PickController pc;
		bool isOn = false;

		void Start ()
		{
			pc = GetComponent<PickController>();
			pc.OnMouseDown += HandleMouseDown;

			// GetComponentsInChildren includes pc itself, hence the skip.
			foreach (var item in pc.GetComponentsInChildren<PickController>())
			{
				if ( pc != item ) {
					item.DisablePick ();
				}
			}
		}

		void HandleMouseDown ()
		{
			isOn = !isOn;
			if ( isOn ) {
				foreach (var item in pc.GetComponentsInChildren<PickController>())
				{
					item.EnablePick ();
				}
			} else {
				foreach (var item in pc.GetComponentsInChildren<PickController>())
				{
					if ( pc != item ) {
						item.DisablePick();
					}
				}
			}

		}
	}
}
