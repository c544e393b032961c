/*
 * Closes the linked door through DoorHandeler.CloseDoor whenever this object's PickController
 * reports a mouse down.
 */
using UnityEngine;

namespace Zalmera
{
    public class RightDoor : MonoBehaviour
    {

        public DoorHandeler door;
        PickController pc;

	    void Start () {
	       pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
	    }

        void HandleMouseDown()
        {
            door.CloseDoor();
        }
    }

}
