/*
 * Lays out the left and right child shoe transforms to match the stance of the character wearing
 * them. When the PickController reports acceptance into a CharFeet container, the component
 * subscribes to that character's OnChangeState and picks position, rotation and scale per stance,
 * overridden by a wearingOverwrites entry for the character type. Release, pick-up and discard
 * undo the worn look by resetting scale and folding the shoes together. After a short delay,
 * acceptance also swaps the polygon collider offset for the character-specific one.
 */
using System;
using UnityEngine;
namespace Zalmera
{
    public class ShoeController : MonoBehaviour
    {
        /// <summary>
        /// Per-character-type override; each Vector3 packs x offset, y offset and z rotation in
        /// degrees for the right shoe, and size scales the whole object.
        /// </summary>
        [Serializable]
        public class wearingPositions
        {
            public CharController.CharacterType charType;
            public Vector3 Standing_X_Y_Rot;
            public Vector3 Sitting_X_Y_Rot;
            public Vector3 Sleeping_X_Y_Rot;
            public float size;
            public Boolean changePolyOffset;
            public Vector2 PolygonColliderOffset;
            public Single negativeAngle;
        }
        public Transform rightShoe;
        public Transform leftShoe;
        public Vector3 Standing_X_Y_Rot;
        public Vector3 Sitting_X_Y_Rot;
        public Vector3 Sleeping_X_Y_Rot;
        public Vector2 PolygonColliderOffset;
        public Single negativAngle;
        public wearingPositions[] wearingOverwrites;
        Vector3 leftPos;
        Vector3 rightPos;
        PickController pc;
        CharController currentCharacter;
        /// <summary>
        /// Stance values chosen by the latest ChangeTo call: the defaults, or those of the last
        /// matching override.
        /// </summary>
        Vector3 selected_X_Y_Rot;
        float selectedSize;
        private void Start()
        {
            leftPos = leftShoe.localPosition;
            rightPos = rightShoe.localPosition;
            pc = GetComponent<PickController>();
            pc.OnWasAccepted += HandleWasAccepted;
            pc.OnWasRemoved += HandlWasRemoved;
            pc.OnWasDiscarded += HandleWasDescarded;
            pc.OnMouseDown += HandleMouseDown;
            // Both HandleWasDescarded and HandleDiscard are attached to OnWasDiscarded, so a
            // discard both clears the character link and folds the shoes.
            pc.OnWasDiscarded += HandleDiscard;
            // Shoes already sitting on a character's feet when the scene starts get the worn
            // layout at once, and their BoxCollider2D is turned off.
            if (GetComponentInParent<Container>() != null && GetComponentInParent<Container>().tagName == TagName.CharFeet)
            {
                HandleWasAccepted(GetComponentInParent<Container>());
                HandleChangeState(GetComponentInParent<CharController>().CurrentStance);
                pc.GetComponent<BoxCollider2D>().enabled = false;
            }
            // Replaces the inspector value with the collider's current offset, which
            // ChangePolygonColliderOffset later restores as the default.
            PolygonColliderOffset = GetComponent<PolygonCollider2D>().offset;
        }
        private void HandleDiscard(Container con)
        {
            HandleMouseDown();
        }
        void HandleMouseDown()
        {
            // Resets to unit scale, undoing the override size applied while worn.
            transform.localScale = Vector3.one;
            ChangeToFolded();
        }
        void HandleWasAccepted(Container cont)
        {
            if (cont.tagName == TagName.CharFeet)
            {
                currentCharacter = GetComponentInParent<CharController>();
                currentCharacter.OnChangeState += HandleChangeState;
                HandleChangeState(GetComponentInParent<CharController>().CurrentStance);
                // The offset change is delayed 0.1 s and reads currentCharacter at that time.
                Invoke("ChangePolygonColliderOffset", 0.1f);
            }
        }
        void HandlWasRemoved(Container cont)
        {
            if (cont.tagName == TagName.CharFeet)
            {
                // Unsubscribing stops the previous wearer's stance changes from moving these
                // shoes; currentCharacter must have been set by HandleWasAccepted.
                currentCharacter.OnChangeState -= HandleChangeState;
                currentCharacter = null;
            }

        }
        void HandleWasDescarded(Container cont)
        {
            if (cont.tagName == TagName.CharFeet)
            {
                currentCharacter.OnChangeState -= HandleChangeState;
                currentCharacter = null;
            }
            // With nothing hit below the collider's bottom corner, y becomes the pivot-to-bottom
            // distance, which puts the bottom at y = 0; e.g. y = -2 and bottom -2.5 gives y = 0.5.
            // A bottom above the pivot uses 0.3 instead.
            RaycastHit2D groundHit = Utilities.Ray2DCustomDown(pc.interactLayers, pc.PolyColliderObj.bounds.min);
            if (groundHit.collider == null)
            {
                groundHit = Physics2D.Raycast(pc.PolyColliderObj.bounds.min, Vector2.up, Single.PositiveInfinity, pc.interactLayers);
                Single dif = transform.position.y - pc.PolyColliderObj.bounds.min.y;
                if (dif < 0)
                    dif = 0.3f;
                transform.position = new Vector3(transform.position.x, dif, transform.position.z);
            }
        }
        /// <summary>
        /// Stances other than these three only reset the scale to one.
        /// </summary>
        void HandleChangeState(CharController.StanceTypes stance)
        {
            transform.localScale = Vector3.one;
            if (stance == CharController.StanceTypes.STANDING)
            {
                ChangeToStanding();
            }
            else if (stance == CharController.StanceTypes.SITTING)
            {
                ChangeToSitting();
            }
            else if (stance == CharController.StanceTypes.SLEEPING)
            {
                ChangeToSleeping();
            }
        }
        /// <summary>
        /// Every override matching the character type overwrites the defaults, so the last match
        /// wins; currentCharacter must be non-null.
        /// </summary>
        void ChangeToStanding()
        {
            selected_X_Y_Rot = Standing_X_Y_Rot;
            selectedSize = 1;
            foreach (var item in wearingOverwrites)
            {
                if (item.charType == currentCharacter.CharType)
                {
                    selected_X_Y_Rot = item.Standing_X_Y_Rot;
                    selectedSize = item.size;
                }
            }
            // Left shoe mirrors the right: flipped x scale, negated x and negated angle; (0.2,
            // -0.5, 10) puts right at (0.2, -0.5) at 10° and left at (-0.2, -0.5) at -10° in world
            // rotation.
            leftShoe.localScale = new Vector3(-1, 1, 1);
            rightShoe.localPosition = new Vector3(selected_X_Y_Rot.x, selected_X_Y_Rot.y, 0);
            leftShoe.localPosition = new Vector3(-selected_X_Y_Rot.x, selected_X_Y_Rot.y, 0);
            rightShoe.rotation = Quaternion.Euler(0, 0, selected_X_Y_Rot.z);
            leftShoe.rotation = Quaternion.Euler(0, 0, -selected_X_Y_Rot.z);
            transform.localScale = new Vector3(selectedSize, selectedSize, selectedSize);
        }
        void ChangeToSitting()
        {
            selected_X_Y_Rot = Sitting_X_Y_Rot;
            selectedSize = 1;
            foreach (var item in wearingOverwrites)
            {
                if (item.charType == currentCharacter.CharType)
                {
                    selected_X_Y_Rot = item.Sitting_X_Y_Rot;
                    selectedSize = item.size;
                }
            }
            leftShoe.localScale = new Vector3(-1, 1, 1);
            rightShoe.localPosition = new Vector3(selected_X_Y_Rot.x, selected_X_Y_Rot.y, 0);
            leftShoe.localPosition = new Vector3(-selected_X_Y_Rot.x, selected_X_Y_Rot.y, 0);
            rightShoe.rotation = Quaternion.Euler(0, 0, selected_X_Y_Rot.z);
            leftShoe.rotation = Quaternion.Euler(0, 0, -selected_X_Y_Rot.z);
            transform.localScale = new Vector3(selectedSize, selectedSize, selectedSize);
        }
        /// <summary>
        /// Unlike standing and sitting, the left shoe is not mirrored; it takes unit scale, sits
        /// 0.1 right and up from the right shoe and shares its angle.
        /// </summary>
        void ChangeToSleeping()
        {
            selected_X_Y_Rot = Sleeping_X_Y_Rot;
            selectedSize = 1;
            Single angle = negativAngle;
            foreach (var item in wearingOverwrites)
            {
                if (item.charType == currentCharacter.CharType)
                {
                    selected_X_Y_Rot = item.Sleeping_X_Y_Rot;
                    selectedSize = item.size;
                    angle = item.negativeAngle;
                }
            }
            transform.localScale = new Vector3(selectedSize, selectedSize, selectedSize);
            leftShoe.localScale = Vector3.one;
            rightShoe.localPosition = new Vector3(selected_X_Y_Rot.x, selected_X_Y_Rot.y, 0);
            leftShoe.localPosition = new Vector3(selected_X_Y_Rot.x + 0.1f, selected_X_Y_Rot.y + 0.1f, 0);

            // The angle depends on the wearer's y scale: exactly 1 uses the z value, anything else
            // uses negativAngle or the override's negativeAngle; without a CharController parent
            // the rotation is left unchanged.
            if (GetComponentInParent<CharController>() != null)
            {
                if (GetComponentInParent<CharController>().transform.localScale.y == 1)
                {
                    rightShoe.rotation = Quaternion.Euler(0, 0, selected_X_Y_Rot.z);
                    leftShoe.rotation = Quaternion.Euler(0, 0, selected_X_Y_Rot.z);
                }
                else
                {
                    rightShoe.rotation = Quaternion.Euler(0, 0, angle);
                    leftShoe.rotation = Quaternion.Euler(0, 0, angle);
                }
            }
        }
        /// <summary>
        /// Uses only the default standing y and nudges the right shoe 0.1 left; rotation and the
        /// left shoe's scale stay as they were.
        /// </summary>
        void ChangeToFolded()
        {
            rightShoe.localPosition = new Vector3(-0.1f, Standing_X_Y_Rot.y, 0);
            leftShoe.localPosition = new Vector3(0, Standing_X_Y_Rot.y, 0);
        }
        /// <summary>
        /// Restores the default offset, then applies the last matching override that has
        /// changePolyOffset set.
        /// </summary>
        void ChangePolygonColliderOffset()
        {
            GetComponent<PolygonCollider2D>().offset = PolygonColliderOffset;
            foreach (var item in wearingOverwrites)
            {
                if (item.charType == currentCharacter.CharType && item.changePolyOffset)
                {
                    GetComponent<PolygonCollider2D>().offset = item.PolygonColliderOffset;
                }
            }
        }
    }
}
