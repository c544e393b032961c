/*
 * Turns an item in a right-hand container to match the holding character's stance. When the item
 * is accepted it applies the current stance and subscribes to the character's OnChangeState, and
 * removal unsubscribes. Sitting sets z to 290 degrees, standing sets it to 0, and sleeping leaves
 * the rotation as it was.
 */
using UnityEngine;


namespace Zalmera
{
    public class RightHandGlove : MonoBehaviour
    {

        PickController pc;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnWasAccepted += HandleAccepted;
            pc.OnWasRemoved += HandleRemoved;
        }
        void HandleAccepted(Container con)
        {
            if (con.tagName == TagName.CharHandR)
            {
                if (con.GetComponentInParent<CharController>() != null)
                {
                    // The current stance is read from the CharController above this object, while
                    // the subscription uses the one above the container.
                    HandleStance(this.GetComponentInParent<CharController>().CurrentStance);
                    con.GetComponentInParent<CharController>().OnChangeState += HandleStance;
                }
            }
        }


        void HandleRemoved(Container con)
        {
            if (con.tagName == TagName.CharHandR)
            {
                if (con.GetComponentInParent<CharController>() != null)
                {
                    // Unsubscribes so a removed glove stops turning with that character.
                    con.GetComponentInParent<CharController>().OnChangeState -= HandleStance;
                }
            }
        }

        void HandleStance(CharController.StanceTypes stance)
        {
            // SLEEPING falls through with no change and keeps the last rotation.
            if (stance == CharController.StanceTypes.SITTING)
            {
                pc.transform.localEulerAngles = new Vector3(0, 0, 290f);
            }
            else if (stance == CharController.StanceTypes.STANDING)
            {
                pc.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
            else if (stance == CharController.StanceTypes.SLEEPING)
            {

            }

        }

    }
}
