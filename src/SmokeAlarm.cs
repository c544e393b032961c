/*
 * Attaches no behaviour; its Start method is empty.
 */
using UnityEngine;

namespace Zalmera 
{
	public class SmokeAlarm : MonoBehaviour 
	{
		void Start ()
		{
		}
	}
}
