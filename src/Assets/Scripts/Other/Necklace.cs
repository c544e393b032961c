/*
 * Shows the necklace as worn or as held. Being accepted by the character's neck container shows
 * the onChar renderer, and any other container shows the inHand one. Removal from the neck
 * switches back to inHand.
 */
using UnityEngine;
namespace Zalmera
{
    public class Necklace : MonoBehaviour
    {
        public SpriteRenderer inHand, onChar;
        PickController pc;
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnWasAccepted += HandleAccepted;
            pc.OnWasRemoved += HandleRemoved;
        }

        void HandleAccepted(Container con)
        {
            if (con.tagName == TagName.CharNeck)
            {
                inHand.enabled = false;
                onChar.enabled = true;
            }
            else
            {
                inHand.enabled = true;
                onChar.enabled = false;
            }
        }

        void HandleRemoved(Container con)
        {
            // Removal from any container other than the neck changes nothing here.
            if (con.tagName == TagName.CharNeck)
            {
                inHand.enabled = true;
                onChar.enabled = false;
            }
        }
    }
}
