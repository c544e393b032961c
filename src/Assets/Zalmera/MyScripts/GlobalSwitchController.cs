/*
 * Master switch: each click flips isOn and every child sprite's enabled flag, then calls Switching
 * only on lights whose isOn differs. Example: turning on with lights on and off toggles only the
 * second.
 */
using UnityEngine;

namespace Zalmera {
	public class GlobalSwitchController : MonoBehaviour {

		public SwitchHandler[] lights;
		PickController pc;
		bool isOn = false;

		void Start ()
		{
			pc = GetComponent<PickController>();
			pc.OnMouseDown += HandleMouseDown;
		}

		void HandleMouseDown ()
		{
			isOn = !isOn;

			foreach (var item in pc.GetComponentsInChildren<SpriteRenderer>())
			{
				item.enabled = !item.enabled;
			}
			if ( isOn ) {
				foreach (var item in lights)
				{
					if ( !item.isOn ) {
						item.Switching();
					}
				}
			} else {
				foreach (var item in lights)
				{
					if ( item.isOn ) {
						item.Switching();
					}
				}
			}
		}
	}
}
