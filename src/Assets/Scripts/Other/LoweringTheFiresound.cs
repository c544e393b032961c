/*
 * Keeps a fire's sound and its door state in step with a door. Music mutes the fire and marks its
 * door closed when the door is shut, and reverses both when it is open.
 */
using UnityEngine;
namespace Zalmera
{
    public class LoweringTheFiresound : MonoBehaviour
    {
        public FireIsOn fire;
        public DoorHandeler door;
        // Use this for initialization
        void Start()
        {

        }

        public void Music()
        {
            if (door.isOpen)
            {
                fire.UnMutingSound();
                // isDoorClosed is read elsewhere, for example by the extinguisher, which ignores a
                // fire behind a closed door.
                fire.isDoorClosed = false;
            }
            else
            {
                fire.MutingSound();
                fire.isDoorClosed = true;
            }
        }
    }
}
