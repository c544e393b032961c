/*
 * Placing the wig in a character's wig slot hides that character's hair container and blocks the
 * hat slot. Removing it from the slot restores both. Pickup and discard reset the wig's rotation
 * and scale.
 */
using UnityEngine;

namespace Zalmera{
public class Wig : MonoBehaviour
{
    private PickController pc;

	void Start ()
    {
        pc = GetComponent<PickController>();
        pc.OnMouseDown += HandleMouseDown;
        pc.OnWasDiscarded += HandleDiscard;
        pc.OnWasAccepted += HandleAccepted;
        pc.OnWasRemoved += HandleRemoved;
    }

    void HandleRemoved(Container con){
        if(con.tagName == TagName.CharWig){
            con.GetComponentInParent<CharController>().Hair.container.gameObject.SetActive(true);
            con.GetComponentInParent<CharController>().Hat.container.doNotAcceptAnything = false;
        }
    }

    void HandleAccepted(Container con){
        if(con.tagName == TagName.CharWig){
            con.GetComponentInParent<CharController>().Hair.container.gameObject.SetActive(false);
            con.GetComponentInParent<CharController>().Hat.container.doNotAcceptAnything = true;
        }
    }

    void HandleDiscard(Container con){
        HandleMouseDown();
        // Unlike accept and remove, this runs for any container tag. The container must therefore
        // sit under a CharController, whose hat slot is reopened.
        con.GetComponentInParent<CharController>().Hat.container.doNotAcceptAnything = false;
    }

    void HandleMouseDown(){
        // Clears any rotation or scale the wig carried over from where it was.
        transform.localEulerAngles = Vector3.zero;
        transform.localScale = Vector3.one;
    }
}
}
