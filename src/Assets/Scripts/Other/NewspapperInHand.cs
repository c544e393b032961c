/*
 * Picks the newspaper's sprite, scale and box collider from where it is. When it sits in the
 * character's CharAccessories2 slot it uses inHand and the collider size and offset captured at
 * Start. Any other container gives inShelf with inHandSizeBox and inHandOffsetBox, and CharHandL
 * also mirrors it on x. While dragging, hovering that slot previews inHand, touching no container
 * shows inShelf, and releasing outside any container shows onTable. Discarding is handled as a
 * removal.
 */
using UnityEngine;
namespace Zalmera
{
    public class NewspapperInHand : MonoBehaviour
    {
        private PickController pc;
        public Sprite inHand, inShelf, onTable;
        bool alreadyCalled;
        bool isOn;
        /// <summary>
        /// Collider size and offset read at Start, used only while the paper sits in
        /// CharAccessories2.
        /// </summary>
        Vector2 defaultSize;
        public Vector2 inHandSizeBox, inHandOffsetBox;
        Vector2 defaultOffset;
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseDragCollHit += HandleDragCollHit;
            pc.OnMouseDragNoCollHit += HandleDragNoCollHit;
            pc.OnWasRemoved += HandleWasRemoved;
            pc.OnWasAccepted += HandleWasAccepted;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnWasDiscarded += HandleDiscarded;
            // The defaults are captured before any acceptance below changes the collider.
            defaultSize = GetComponent<BoxCollider2D>().size;
            defaultOffset = GetComponent<BoxCollider2D>().offset; 
            if (GetComponentInParent<Container>() != null)
            {
                if (GetComponentInParent<Container>().tagName == TagName.CharAccessories2)
                {
                    pc.GetComponentInChildren<SpriteRenderer>().sprite = inHand;
                    pc.RecalculateBounds();
                    // A paper that begins in CharAccessories2 gets the same sprite and collider as
                    // one dropped there.
                    HandleWasAccepted(GetComponentInParent<Container>());
                }
            }
        }

        void HandleDiscarded(Container con)
        {
            HandleWasRemoved(con);
        }

        void HandleMouseUp()
        {
            // With no parent Container after release the paper is lying loose, so it shows
            // onTable.
            if (pc.GetComponentInParent<Container>() == null)
            {
                pc.GetComponentInChildren<SpriteRenderer>().sprite = onTable;
            }
        }

        void HandleDragCollHit(Container con)
        {
            if (con.tagName == TagName.CharAccessories2)
            {
                isOn = true;
            }
            else {
                // Hovering a different container clears isOn but not alreadyCalled, so after
                // leaving the slot that way the inHand preview does not come back until a frame
                // touching no container resets the flag.
                isOn = false;
            }
            if (isOn && !alreadyCalled)
            {
                pc.GetComponentInChildren<SpriteRenderer>().sprite = inHand;
                // Bounds are recalculated after the sprite swap; the accept path below changes
                // sprites without this call.
                pc.RecalculateBounds();
                alreadyCalled = true;
            }
        }

        void HandleDragNoCollHit()
        {
            isOn = false;
            alreadyCalled = false;
            pc.GetComponentInChildren<SpriteRenderer>().sprite = inShelf;
        }

        void HandleWasAccepted(Container con)
        {
            if (con.tagName != TagName.CharAccessories2)
            {
                // In any container other than CharAccessories2 the paper uses the inShelf sprite
                // and the inHand collider values.
                pc.GetComponentInChildren<SpriteRenderer>().sprite = inShelf;
                pc.transform.localScale = new Vector3(1, 1, 1);
                pc.GetComponent<BoxCollider2D>().size = inHandSizeBox;
                pc.GetComponent<BoxCollider2D>().offset = inHandOffsetBox ;
            }
            else {
                pc.GetComponentInChildren<SpriteRenderer>().sprite = inHand;
                pc.transform.localScale = new Vector3(1, 1, 1);
                pc.GetComponent<BoxCollider2D>().size = defaultSize;
                pc.GetComponent<BoxCollider2D>().offset = defaultOffset;
            }
            // Applied after the branch above, so CharHandL ends with inShelf and x scale -1; a
            // Newspappers container gets inShelf, as the first branch already set.
            if (con.tagName == TagName.CharHandL)
            {
                pc.GetComponentInChildren<SpriteRenderer>().sprite = inShelf;
                pc.transform.localScale = new Vector3(-1, 1, 1);
            }
            else if (con.tagName == TagName.Newspappers)
            {
                pc.GetComponentInChildren<SpriteRenderer>().sprite = inShelf;
            }
        }

        void HandleWasRemoved(Container con)
        {
            // Removal from CharAccessories2 changes only the sprite; removal from anywhere else
            // also undoes a CharHandL mirror by resetting scale to 1.
            if (con.tagName == TagName.CharAccessories2)
            {
                pc.GetComponentInChildren<SpriteRenderer>().sprite = inShelf;
            }
            else
            {
                pc.transform.localScale = new Vector3(1, 1, 1);
                pc.GetComponentInChildren<SpriteRenderer>().sprite = inShelf;
            }
        }
    }
}
