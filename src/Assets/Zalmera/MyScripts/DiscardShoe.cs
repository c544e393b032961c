/*
 * Hooks an empty handler onto the sibling Container's received-object event, so receiving runs no
 * code here.
 */
using UnityEngine;

namespace Zalmera {
	public class DiscardShoe : MonoBehaviour {

		void Start () 
		{
            GetComponent<Container>().OnReceivedObject += HandleReceivedObject;
		}

        void HandleReceivedObject(PickController pc)
        {
        }
	}
}
