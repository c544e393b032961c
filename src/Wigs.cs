/*
 * Container that shows a dropped wig on a separate hair target. On receipt it hides the wig's own
 * sprite, copies the sprite onto hair, and keeps the wig in pick. Removal or discard puts back the
 * hair sprite saved in Start and shows the wig again.
 */
using UnityEngine;

namespace Zalmera
{
    public class Wigs : MonoBehaviour
    {

        public Container hair;
        Container con;
        Sprite hairSprite;
        PickController pick;
        void Start()
        {
            con = GetComponent<Container>();
            con.OnReceivedObject += HandleReceived;
            con.OnRemovedObject += HandleRemoved;
            // The saved sprite is what HandleDiscarded and HandleRemoved restore.
            hairSprite = hair.GetComponentInChildren<SpriteRenderer>().sprite;
        }

        void HandleReceived(PickController pc)
        {
            pc.GetComponentInChildren<SpriteRenderer>().enabled = false;
            hair.GetComponentInChildren<SpriteRenderer>().sprite = pc.GetComponentInChildren<SpriteRenderer>().sprite;
            pick = pc;
            // The discard handler gets only a container, so the wig is reached through pick.
            pick.OnWasDiscarded += HandleDiscarded;
        }

        void HandleDiscarded(Container con)
        {
            hair.GetComponentInChildren<SpriteRenderer>().sprite = hairSprite;
            pick.GetComponentInChildren<SpriteRenderer>().enabled = true;
        }

        void HandleRemoved(PickController pc)
        {
            hair.GetComponentInChildren<SpriteRenderer>().sprite = hairSprite;
            pc.GetComponentInChildren<SpriteRenderer>().enabled = true;
            // Unsubscribes through pick rather than the pc argument.
            pick.OnWasDiscarded -= HandleDiscarded;
        }



    }
}
