/*
 * Switches binocular sprites between a shelf view and an in-hand view. Put on a character's
 * glasses slot, it hides the lenses and starts a blinking animation. If the slot's parent has a
 * MannequinContainer, it is discarded at once instead. Removal from the glasses slot stops the
 * blinking and shows the lenses again.
 */
using UnityEngine;

namespace Zalmera{
public class Binocular : MonoBehaviour
{
    public SpriteRenderer onShelf;
    public SpriteRenderer inHand;
    public SpriteRenderer lenses;
    public Transform blink;
    private PickController pc;
    void Start() {
        pc = GetComponent<PickController>();
        pc.OnMouseDown += HandleMouseDown;
        pc.OnWasAccepted += HandleWasAccepted;
        pc.OnWasRemoved += HandleWasRemoved;
        pc.OnMouseUp += HandleMouseUp;
        pc.OnWasDiscarded += HandleDiscard;
    }
    void HandleMouseDown(){
        onShelf.enabled = false;
        inHand.enabled = true;
        lenses.enabled = true;
    }
    void HandleWasAccepted(Container con){
        if(con.tagName == TagName.CharGlasses){
            // The mannequin check searches the children of the slot's parent.
            if(con.transform.parent.GetComponentInChildren<MannequinContainer>() == null){
                blink.gameObject.SetActive(true);
                lenses.enabled = false;
                pc.GetComponentInChildren<BinocularBlinking>().StartBlinking();
            }
            else{
                con.Discard(pc);
            }
        }
        else if(con.tagName == TagName.CharHandL || con.tagName == TagName.CharHandR || con.tagName == TagName.CabinetKitchen){
            inHand.enabled = false;
            onShelf.enabled = true;
            lenses.enabled = false;
        }
    }
    void HandleWasRemoved(Container con){
        if(con.tagName == TagName.CharGlasses){
            blink.GetComponentInChildren<BinocularBlinking>().StopBlinking();
            blink.gameObject.SetActive(false);
            lenses.enabled = true;            
        }
    }

    void HandleMouseUp(){
        // Released with no container, or inside the kitchen cabinet, the binocular shows the
        // in-hand sprite with lenses.
        if(pc.GetComponentInParent<Container>() == null || (GetComponentInParent<Container>() != null && GetComponentInParent<Container>().tagName == TagName.CabinetKitchen )){
            onShelf.enabled = false;
            inHand.enabled = true;
            lenses.enabled = true;
        }
    }
    void HandleDiscard(Container con){
        if(con.tagName == TagName.CharGlasses){
            // A discard from the glasses slot returns it to the shelf look and hides the blink
            // object.
            onShelf.enabled = true;
            inHand.enabled = false;
            lenses.enabled = false;
            blink.gameObject.SetActive(false);
        }
    }
}
}
