/*
 * Switches a towel between three sprite states (in hand, hung in a container, lying on the ground)
 * and resizes its BoxCollider2D to match each one. Pickup always applies the ground state. Release
 * or discard chooses a state by the tag of the parent Container. The kitchen cabinet and no
 * container give the ground state, the towel hooks give the hung state with the collider values
 * captured at Start, and character hands give the in-hand state.
 */
using UnityEngine;

namespace Zalmera{
public class TowelPosition : MonoBehaviour
{

    public SpriteRenderer inHand;
    public SpriteRenderer inContainer;
    public SpriteRenderer onGround;
    [Header("In Hand")]
    public Vector2 inHandBoxColliderOffset;
    public Vector2 inHandBoxColliderSize;
    [Header("On Ground")]
    public Vector2 onGroundBoxColliderOffset;
    public Vector2 onGroundBoxColliderSize;
    /// <summary>
    /// These are read from the collider as authored in Start, before any handler resizes it. The
    /// hung state restores these values.
    /// </summary>
    private Vector2 defaultBoxColliderOffset;
    private Vector2 defaultBoxColliderSize;


    private PickController pc;
    
    void Start ()
    {
        pc = GetComponent<PickController>();
        pc.OnMouseDown += HandleMouseDown;
        pc.OnMouseUp += HandleMouseUp;
        pc.OnWasDiscarded += HandleDiscarded;
        defaultBoxColliderOffset = GetComponent<BoxCollider2D>().offset;
        defaultBoxColliderSize = GetComponent<BoxCollider2D>().size;
    }
    void HandleDiscarded(Container con)
    {
        // A discard is settled exactly like a release, by whatever container the towel ends up
        // under.
        HandleMouseUp();
    }
    void HandleMouseUp()
    {
        // If the parent container has any tag other than the ones checked below, nothing changes,
        // and the towel keeps the state set on pickup.
        if(GetComponentInParent<Container>() != null)
        {
            if(GetComponentInParent<Container>().tagName == TagName.CabinetKitchen)
            {
                onGround.enabled = true;
                inHand.enabled = false;
                inContainer.enabled = false;
                GetComponent<BoxCollider2D>().offset = onGroundBoxColliderOffset;
                GetComponent<BoxCollider2D>().size = onGroundBoxColliderSize;
            }
            if(GetComponentInParent<Container>().tagName == TagName.TowelLower || GetComponentInParent<Container>().tagName == TagName.TowelUpper)
            {
                onGround.enabled = false;
                inHand.enabled = false;
                inContainer.enabled = true;
                GetComponent<BoxCollider2D>().offset = defaultBoxColliderOffset;
                GetComponent<BoxCollider2D>().size = defaultBoxColliderSize;
            }
            if(GetComponentInParent<Container>().tagName == TagName.CharHandL || GetComponentInParent<Container>().tagName == TagName.CharHandR)
            {
                onGround.enabled = false;
                inHand.enabled = true;
                inContainer.enabled = false;
                GetComponent<BoxCollider2D>().offset = inHandBoxColliderOffset;
                GetComponent<BoxCollider2D>().size = inHandBoxColliderSize;
            }
        }
        else
        {
            onGround.enabled = true;
            inHand.enabled = false;
            inContainer.enabled = false;
            GetComponent<BoxCollider2D>().offset = onGroundBoxColliderOffset;
            GetComponent<BoxCollider2D>().size = onGroundBoxColliderSize;
        }
    }
    /// <summary>
    /// While dragged, the towel uses the ground sprite and collider. The in-hand state is applied
    /// only after release, once a hand container is its parent.
    /// </summary>
    void HandleMouseDown(){
        onGround.enabled = true;
        inContainer.enabled = false;
        inHand.enabled = false;
        GetComponent<BoxCollider2D>().offset = onGroundBoxColliderOffset;
        GetComponent<BoxCollider2D>().size = onGroundBoxColliderSize;

    }
}
}
