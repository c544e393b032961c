/*
 * Ties the moving balls' sound and animation to a character while the toy sits in one of that
 * character's hands. On acceptance by CharHandL or CharHandR, it saves the sound position and
 * subscribes to the character's drag and visibility events. The drag handler pins the sound's z to
 * the camera's z, and the visibility handler plays or stops the sound and animation. Removal from
 * a hand unsubscribes both handlers and restores the saved position, while a discard unsubscribes
 * through the stored cc and pins z once more.
 */
using UnityEngine;

namespace Zalmera
{
    public class MovingBallsPickController : MonoBehaviour
    {
        PickController pc;
        Vector3 defaultSoundPosition;
        MovingBalls balls;
        CharController cc;
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            balls = GetComponentInChildren<MovingBalls>();
            pc.OnWasAccepted += HandleAccepted;
            pc.OnWasRemoved += HandleRemoved;
            pc.OnWasDiscarded += HandleDiscarded;
        }

        void HandleDiscarded(Container con)
        {
            balls.ac.transform.position = new Vector3(balls.ac.transform.position.x, balls.ac.transform.position.y, Camera.main.transform.position.z);
            if (cc != null)
            {
                cc.GetComponent<PickController>().OnMouseDrag -= HandleCharDrag;
                cc.visibilityObject.OnVisibility -= HandleVisibility;
            }
            // cc is cleared so that a later discard skips the unsubscribe block.
            cc = null;
        }

        void HandleVisibility(bool isVisible)
        {
            // Sound and animation run only when the character is visible and the balls are
            // switched on; in every other case they stop and show Default.
            if (isVisible && balls.isOn)
            {
                balls.ac.Play();
                balls.GetComponent<Animator>().enabled = true;
                balls.GetComponent<Animator>().Play("MovingBalls");
            }
            else
            {
                balls.ac.Stop();
                balls.GetComponent<Animator>().Play("Default");
            }
        }

        void HandleCharDrag()
        {
            balls.ac.transform.position = new Vector3(balls.ac.transform.position.x, balls.ac.transform.position.y, Camera.main.transform.position.z);
        }

        void HandleAccepted(Container con)
        {
            if (con.tagName == TagName.CharHandL || con.tagName == TagName.CharHandR) {
                // The position is saved before any drag moves the sound, so HandleRemoved can put
                // it back.
                defaultSoundPosition = balls.ac.transform.position;
                cc = GetComponentInParent<CharController>();
                GetComponentInParent<CharController>().GetComponent<PickController>().OnMouseDrag += HandleCharDrag;
                GetComponentInParent<CharController>().visibilityObject.OnVisibility += HandleVisibility;
            }
        }

        void HandleRemoved(Container con)
        {
            if (con.tagName == TagName.CharHandL || con.tagName == TagName.CharHandR)
            {
                GetComponentInParent<CharController>().GetComponent<PickController>().OnMouseDrag -= HandleCharDrag;
                GetComponentInParent<CharController>().visibilityObject.OnVisibility -= HandleVisibility;
                cc = null;
                balls.ac.transform.position = defaultSoundPosition;
            }
        }
    }
}
