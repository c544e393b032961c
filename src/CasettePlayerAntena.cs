/*
 * While dragged, rotates rotateThis to the pointer's angle plus 180 degrees. The rotation applies
 * only when the raw angle is strictly between 0 and 180, that is, when the pointer is above the
 * pivot.
 */
using UnityEngine;

namespace Zalmera
{
	public class CasettePlayerAntena : MonoBehaviour 
	{
		public Transform rotateThis;
		PickController pc;
		// Use this for initialization
		void Start () 
		{
			pc = GetComponent<PickController>();
			pc.OnMouseDrag += HandleMouseDrag;
		}

		void HandleMouseDrag ()
		{
			Vector3 v = Camera.main.ScreenToWorldPoint(Input.mousePosition) - rotateThis.position;
			v.Normalize(); 
			float radians = Mathf.Atan2(v.y, v.x);
			float angle = radians * Mathf.Rad2Deg;
			if (angle + 180 > 180 && angle + 180 < 360) {
				rotateThis.rotation = Quaternion.Euler(0, 0,angle + 180);
			}
		}
	}
}
