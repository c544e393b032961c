/*
 * Snaps a draggable item onto the nearest ItemSupport segment from a static list. While dragging
 * it only previews the snap within Distance. On release within 0.4 it parents to the support,
 * turns kinematic, takes a sorting order interpolated along the support and calls
 * ClothSetup.HangedSetup. Start subscribes to the PickController and runs the release logic once,
 * so items begin already hung.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
    public class SnapToSupport : MonoBehaviour
    {
        public bool snapped = false;
        public float Distance = 1.0f;

        /// <summary>
        /// Shared by every instance; this class only reads it.
        /// </summary>
        public static List<ItemSupport> supports = new List<ItemSupport>();

        Rigidbody2D rigid;
        PickController pc;
        ClothSetup setup;

        bool First = true;
        /// <summary>
        /// Unlike the snapped field, which the drag preview also sets, this is true only when the
        /// direct parent is a support.
        /// </summary>
        public bool IsSnapped
        {
            get
            {
                foreach (ItemSupport supp in supports)
                {
                    if (supp.transform == transform.parent)
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// The first support within Distance wins and the loop stops; if none is in range, snapped
        /// ends false and the item is not parented.
        /// </summary>
        void OnDraggHandler()
        {
            Vector3 pos = transform.position;
            foreach (ItemSupport supp in supports)
            {
                Vector3 ret = Vector3.zero;
                float dist = supp.FindDistanceToSegment(pos, out ret);

                if (dist < Distance)
                {
                    snapped = true;
                    transform.position = ret;
                    if (supp.FlipOnSnap)
                    {
                        transform.localScale = new Vector3(-1, 1, 1);
                    }
                    else transform.localScale = new Vector3(1, 1, 1);
                    return;
                }
                else
                    snapped = false;
            }

        }
        public void OnMouseUpHandler()
        {
            // An item parented under a Clothing object is left untouched.
            if (transform.parent != null && transform.parent.GetComponent<Clothing>() != null)
                return;

            Vector3 pos = transform.position;
            foreach (ItemSupport supp in supports)
            {
                Vector3 ret = Vector3.zero;
                float dist = supp.FindDistanceToSegment(pos, out ret);

                if (dist < 0.4f)
                {
                    // The first successful hang, including one made from Start, plays no sound.
                    if (First)
                    {
                        First = false;
                    }
                    else
                    {
                        SoundManager.Instance.Play(SoundManager.SoundType.Effect, "put outfit hanger back to closet");
                    }
                    transform.position = ret;
                    transform.parent = supp.transform;
                    rigid.isKinematic = true;
                    if (supp.FlipOnSnap)
                    {
                        transform.localScale = new Vector3(-1, 1, 1);
                    }
                    else transform.localScale = new Vector3(1, 1, 1);

                    // The sorting order follows the distance along the support; length 4, snap
                    // point 1 from start, orders 10 to 30 gives Lerp = 15, and the int cast
                    // truncates.
                    float Height = Vector3.Distance(supp.end.position, supp.start.position);
                    float newHeigh = Vector3.Distance(supp.start.position, ret);
                    int order = (int)Mathf.Lerp(supp.start_order, supp.end_order, newHeigh / Height);

                    SpriteRenderer[] renderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
                    foreach (SpriteRenderer r in renderers)
                    {
                        r.sortingOrder = order;
                    }

                    setup.HangedSetup(order);
                    snapped = true;
                    return;
                }
            }
            // No support in range: only the mirroring is undone; parent and kinematic state stay
            // as they were.
            transform.localScale = new Vector3(1, 1, 1);
        }

        /// <summary>
        /// Chooses the pick-up sound by whether the item is within Distance of any support.
        /// </summary>
        void Down()
        {
            Vector3 pos = transform.position;
            foreach (ItemSupport supp in supports)
            {
                Vector3 ret = Vector3.zero;
                float dist = supp.FindDistanceToSegment(pos, out ret);

                if (dist < Distance)
                {
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "take outfit hanger from closet");
                    return;
                }
            }
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "pick up clothes - generic op1");
        }

        // Use this for initialization
        void Start()
        {
            Help.FillComponent<PickController>(gameObject, ref pc);
            Help.FillComponent(gameObject, ref rigid);
            Help.FillComponent(gameObject, ref setup);

            pc.OnMouseDrag += OnDraggHandler;
            pc.OnMouseUp += OnMouseUpHandler;
            pc.OnMouseDown += Down;

            // Initial hang at startup, silent because First is still set.
            OnMouseUpHandler();
        }
    }
}
