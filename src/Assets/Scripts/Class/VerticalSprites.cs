/*
 * Stands a carried item's sprite upright while it is held, and lays it down again when dropped
 * outside any container. It also swaps the collider between its in-hand shape and its default
 * shape. On release it clamps the item's x position inside the bounds of the selected scene. The
 * handlers are assigned with = rather than added, so they replace any handler already set on the
 * PickController.
 */
using UnityEngine;

namespace Zalmera
{
    public class VerticalSprites : MonoBehaviour
    {
        /// <summary>
        /// A zero vector means the default collider value is kept for that property while held.
        /// </summary>
        public Vector2 boxColliderSizeInHand, boxColliderOffsetInHand;
        public float   rotateZ;

        private PickController pc;
        private Transform      theSprite;
        private Vector2        boxColliderSizeDefault, boxColliderOffsetDefault;

        private void Start()
        {
            pc = GetComponent<PickController>();

            pc.OnMouseDown = HandleOnMouseDown;
            pc.OnMouseUp = HandleOnMouseUp;

            pc.OnWasAccepted = HandleAccepted;

            theSprite = pc.GetComponentInChildren<SpriteRenderer>().transform;

            // The default collider values are captured once here and restored each time the item
            // is dropped outside a container.
            boxColliderOffsetDefault = pc.GetComponent<BoxCollider2D>().offset;
            boxColliderSizeDefault = pc.GetComponent<BoxCollider2D>().size;
        }

        private void HandleOnMouseDown()
        {
            theSprite.rotation = Quaternion.Euler(0, 0, 0);
            theSprite.localPosition = new Vector3(0, 1.2f, 0);


            if (boxColliderOffsetInHand != Vector2.zero)
                pc.GetComponent<BoxCollider2D>().offset = boxColliderOffsetInHand;

            if (boxColliderSizeInHand != Vector2.zero)
                pc.GetComponent<BoxCollider2D>().size = boxColliderSizeInHand;

            pc.RecalculateBounds();
        }

        private void HandleOnMouseUp()
        {
            if (pc.GetComponentInParent<Container>() == null)
            {
                // A rotation of -90 lays the sprite down. Items with a BuryHole use rotateZ
                // instead.
                pc.GetComponentInChildren<SpriteRenderer>().transform.rotation = Quaternion.Euler(0, 0, -90);


                pc.GetComponent<BoxCollider2D>().size = boxColliderSizeDefault;
                pc.GetComponent<BoxCollider2D>().offset = boxColliderOffsetDefault;

                if (pc.GetComponent<BuryHole>() != null)
                {
                    pc.GetComponentInChildren<SpriteRenderer>().transform.rotation = Quaternion.Euler(0, 0, rotateZ);
                }

                theSprite.localPosition = new Vector3(0, 0, 0);

                pc.RecalculateBounds();

                // Both stay 0 when no scene matches the selected one.
                float left = 0;
                float right = 0;

                foreach (Scene scene in ScreenManager.Instance.Scenes)
                {
                    if (scene.currentScene == ScreenManager.Instance.SelectedScene)
                    {
                        left = scene.Left.position.x;
                        right = scene.Right.position.x;
                    }
                }

                // spritesBound.x is used as the left extent, and spritesBound.y as a right extent
                // stored with the opposite sign. With left -10, spritesBound.x 2 and x -9, -9 - 2
                // = -11 < -10, so x becomes -8.
                if (transform.position.x - pc.spritesBound.x < left)
                {
                    pc.transform.position = new Vector3(left + pc.spritesBound.x, pc.transform.position.y, pc.transform.position.z);
                    return;
                }

                if (transform.position.x + (-pc.spritesBound.y) > right)
                {
                    pc.transform.position = new Vector3(right + pc.spritesBound.y, pc.transform.position.y, pc.transform.position.z);
                    return;
                }

            }
        }

        private void HandleAccepted(Container con)
        {
            // In a character's hand the sprite sits upright, 0.7 below the item's origin.
            if (con.tagName == TagName.CharHandL || con.tagName == TagName.CharHandR)
            {
                theSprite.localPosition = new Vector3(0, -0.7f, 0);
                theSprite.localEulerAngles = new Vector3(0, 0, 0);
            }
        }
    }
}
