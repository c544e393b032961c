/*
 * Adjusts how an item looks and sits when it is dragged into a character's hand. Start hooks this
 * component to the sibling PickController's events and records the starting z rotation. While the
 * item is dragged over a hand container, a holding offset is chosen by hand side and character
 * type. When a hand accepts the item, its first child's sprite is flipped and the hand's rotation
 * and scale are applied. Picking the item up again clears the flips, and ground events re-sort its
 * sprites only while no Container is a parent.
 */
using UnityEngine;

namespace Zalmera
{
    public class InHandRotate : MonoBehaviour
    {


        /// <summary>
        /// When true, HandleMouseDown skips PickController.RecalculateBounds.
        /// </summary>
        public bool doNotRecalculateBounds;
        /// <summary>
        /// When true, dragging over a hand container moves the item onto that container's position.
        /// </summary>
        public bool SnapIt;

        [Header("Right Hand")]
        public Vector3 angleRightHand;
        /// <summary>
        /// Offset for DAD and MOM characters; a zero vector leaves PickController's current offset
        /// as it was.
        /// </summary>
        public Vector2 holdingOffsetRightHand;
        /// <summary>
        /// Applied as localScale when the right hand accepts the item; a zero vector keeps the
        /// current scale.
        /// </summary>
        public Vector3 scaleRightHand;
        public bool flipXRight;
        public bool flipYRight;

        [Header("Left Hand")]
        public Vector3 angleLeftHand;
        public Vector2 holdingOffsetLeftHand;
        public Vector3 scaleLeftHand;
        public bool flipXLeft;
        public bool flipYLeft;

        /// <summary>
        /// Local z rotation captured in Start; DefaultSettings restores it with x and y forced to
        /// 0.
        /// </summary>
        public float defaultAngle;

        [Header("Right Hand Teen")]
        public Vector2 holdingOffsetRightHandTeen;

        [Header("Left Hand Teen")]
        public Vector2 holdingOffsetLeftHandTeen;

        [Header("Right Hand Children")]
        public Vector2 holdingOffsetRightHandChildren;

        [Header("Left Handl Children")]
        public Vector2 holdingOffsetLeftHandChildren;

        /// <summary>
        /// Every handler uses this component, so Start must run before any event fires.
        /// </summary>
        private PickController pc;
        // Use this for initialization
        void Start()
        {
            // get data
            pc = GetComponent<PickController>();
            pc.OnMouseDown += HandleMouseDown;
            pc.OnMouseDragCollHit += HandleMouseDragCollHit;
            pc.OnWasAccepted += HandleWasAccepted;
            pc.OnWasRemoved += HandleWasRemoved;
            pc.OnGround += HandleGround;
            pc.OnHitGround += HandleHitGround;
            // Records the starting angle so DefaultSettings has a value to restore.
            GetStartInfo();
        }

        void HandleGround(Collider2D col)
        {
            // Sorting orders are reset only for a loose item; an item held by any Container parent
            // keeps its order.
            if (GetComponentInParent<Container>() == null)
            {
                pc.SetSpritesSortingOrders();
            }
        }

        void HandleHitGround(Collision2D col)
        {
            if (GetComponentInParent<Container>() == null)
            {
                pc.SetSpritesSortingOrders();
            }
        }

        void HandleWasRemoved(Container con)
        {
            // Only an exact mirrored x scale of -1 is reset; Vector3.one also drops any y or z
            // scale set from scaleRightHand or scaleLeftHand.
            if (pc.transform.localScale.x == -1)
            {
                pc.transform.localScale = Vector3.one;

            }
        }


        void HandleMouseDown()
        {
            // Clears flips left by FlipRight or Flipleft so a picked-up item starts unflipped; the
            // first child must carry the SpriteRenderer.
            transform.GetChild(0).GetComponent<SpriteRenderer>().flipX = false;
            transform.GetChild(0).GetComponent<SpriteRenderer>().flipY = false;
            if (!doNotRecalculateBounds)
            {
                transform.GetComponent<PickController>().RecalculateBounds();
            }
        }
        /// <summary>
        /// Runs during a drag when the item hits a container; only containers tagged as a right or
        /// left hand change anything.
        /// </summary>
        public void HandleMouseDragCollHit(Container con)
        {
            if (con.tagName == TagName.CharHandR)
            {
                if (SnapIt)
                {
                    pc.transform.position = (con).transform.position;
                }
                // The three character groups do not overlap, so at most one offset applies; e.g.
                // holdingOffsetRightHand (0.2, -0.1) over MOM's right hand sets HoldingOffsetX 0.2
                // and HoldingOffsetY -0.1.
                if (holdingOffsetRightHand != Vector2.zero)
                {
                    // Requires a CharController on the container or one of its parents.
                    if ((con).GetComponentInParent<CharController>().CharType == CharController.CharacterType.DAD || (con).GetComponentInParent<CharController>().CharType == CharController.CharacterType.MOM)
                    {
                        pc.HoldingOffsetX = holdingOffsetRightHand.x;
                        pc.HoldingOffsetY = holdingOffsetRightHand.y;
                    }
                }
                if (holdingOffsetRightHandTeen != Vector2.zero)
                {
                    if (con.GetComponentInParent<CharController>().CharType == CharController.CharacterType.TEENBOY || con.GetComponentInParent<CharController>().CharType == CharController.CharacterType.TEENGIRL)
                    {
                        pc.HoldingOffsetX = holdingOffsetRightHandTeen.x;
                        pc.HoldingOffsetY = holdingOffsetRightHandTeen.y;
                    }
                }
                if (holdingOffsetRightHandChildren != Vector2.zero)
                {
                    if (con.GetComponentInParent<CharController>().CharType == CharController.CharacterType.GIRL || con.GetComponentInParent<CharController>().CharType == CharController.CharacterType.BOY)
                    {
                        pc.HoldingOffsetX = holdingOffsetRightHandChildren.x;
                        pc.HoldingOffsetY = holdingOffsetRightHandChildren.y;
                    }
                }

            }
            else if (con.tagName == TagName.CharHandL)
            {
                if (SnapIt)
                {
                    pc.transform.position = (con).transform.position;
                }
                // Same selection as the right hand, reading the left-hand offsets.
                if (holdingOffsetLeftHand != Vector2.zero)
                {
                    if ((con).GetComponentInParent<CharController>().CharType == CharController.CharacterType.DAD || (con).GetComponentInParent<CharController>().CharType == CharController.CharacterType.MOM)
                    {
                        pc.HoldingOffsetX = holdingOffsetLeftHand.x;
                        pc.HoldingOffsetY = holdingOffsetLeftHand.y;
                    }
                }
                if (holdingOffsetLeftHandTeen != Vector2.zero)
                {
                    if (con.GetComponentInParent<CharController>().CharType == CharController.CharacterType.TEENBOY || con.GetComponentInParent<CharController>().CharType == CharController.CharacterType.TEENGIRL)
                    {
                        pc.HoldingOffsetX = holdingOffsetLeftHandTeen.x;
                        pc.HoldingOffsetY = holdingOffsetLeftHandTeen.y;
                    }
                }
                if (holdingOffsetLeftHandChildren != Vector2.zero)
                {
                    if (con.GetComponentInParent<CharController>().CharType == CharController.CharacterType.GIRL || con.GetComponentInParent<CharController>().CharType == CharController.CharacterType.BOY)
                    {
                        pc.HoldingOffsetX = holdingOffsetLeftHandChildren.x;
                        pc.HoldingOffsetY = holdingOffsetLeftHandChildren.y;
                    }
                }


            }

        }

        /// <summary>
        /// Runs when a container takes the item; the flip comes first, then nonzero angle and scale
        /// overrides.
        /// </summary>
        public void HandleWasAccepted(Container con)
        {
            if (con.tagName == TagName.CharHandR)
            {
                FlipRight();
                if (angleRightHand != Vector3.zero)
                {
                    transform.localEulerAngles = angleRightHand;
                }
                if (scaleRightHand != Vector3.zero)
                {
                    transform.localScale = scaleRightHand;
                }

            }
            if (con.tagName == TagName.CharHandL)
            {
                Flipleft();
                if (angleLeftHand != Vector3.zero)
                {
                    transform.localEulerAngles = angleLeftHand;
                }
                if (scaleLeftHand != Vector3.zero)
                {
                    transform.localScale = scaleLeftHand;
                }
            }
        }
        /// <summary>
        /// Only ever sets flips to true; HandleMouseDown is what clears them, so they last until
        /// the next pickup.
        /// </summary>
        void FlipRight()
        {
            if (flipXRight)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().flipX = true;
            }
            if (flipYRight)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().flipY = true;
            }
        }
        void Flipleft()
        {
            if (flipXLeft)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().flipX = true;
            }
            if (flipYLeft)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().flipY = true;
            }
        }
        public void GetStartInfo()
        {
            defaultAngle = transform.localEulerAngles.z;
        }
        public void DefaultSettings()
        {
            // x and y are reset to 0, so only the z rotation is restored.
            transform.localEulerAngles = new Vector3(0, 0, defaultAngle);
        }
    }
}
