using UnityEngine;

namespace Zalmera
{
    public class MovingBallsPickController : MonoBehaviour
    {
        PickController pc;
        Vector3 defaultSoundPosition;
        MovingBalls anima;
        CharController cc;
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            anima = GetComponentInChildren<MovingBalls>();
            pc.OnWasAccepted += HandleAccepted;
            pc.OnWasRemoved += HandleRemoved;
            pc.OnWasDiscarded += HandleDiscarded;
        }

        void HandleDiscarded(Container con)
        {
            anima.ac.transform.position = new Vector3(anima.ac.transform.position.x, anima.ac.transform.position.y, Camera.main.transform.position.z);
            if (cc != null)
            {
                cc.GetComponent<PickController>().OnMouseDrag -= HandleCharDrag;
                cc.visibilityObject.OnVisibility -= HandleVisibility;
            }
            cc = null;
        }

        void HandleVisibility(bool isVisible)
        {
            if (isVisible && anima.isOn)
            {
                anima.ac.Play();
                anima.GetComponent<Animator>().enabled = true;
                anima.GetComponent<Animator>().Play("MovingBalls");
            }
            else
            {
                anima.ac.Stop();
                anima.GetComponent<Animator>().Play("Default");
            }
        }

        void HandleCharDrag()
        {
            anima.ac.transform.position = new Vector3(anima.ac.transform.position.x, anima.ac.transform.position.y, Camera.main.transform.position.z);
        }

        void HandleAccepted(Container con)
        {
            if (con.tagName == TagName.CharHandL || con.tagName == TagName.CharHandR) {
                defaultSoundPosition = anima.ac.transform.position;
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
                anima.ac.transform.position = defaultSoundPosition;
            }
        }
    }
}
