/*
 * Ties the bank container's acceptance to the cap: while this object sits in a container tagged
 * like cap, bank refuses everything, and taking it out lets bank accept again.
 */
using UnityEngine;

namespace Zalmera
{
    public class CapRemoved : MonoBehaviour
    {

        public Container cap;
        public Container bank;

        PickController pc;
        // Use this for initialization
        void Start()
        {
            // Needs a PickController on the same object; Start subscribes once to its accept and
            // remove events.
            pc = GetComponent<PickController>();
            pc.OnWasAccepted += HandleAccepted;
            pc.OnWasRemoved += HandleRemoved;
        }

        void HandleAccepted(Container con)
        {
            if (con.tagName == cap.tagName)
            {
                bank.doNotAcceptAnything = true;
            }
        }

        void HandleRemoved(Container con)
        {
            if (con.tagName == cap.tagName)
            {
                bank.doNotAcceptAnything = false;
            }
        }
    }
}
