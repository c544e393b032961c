/*
 * Keeps gifts in child BoxCollider2D slots. Awake collects the slots in hierarchy order. AddGift
 * removes the first child of each filled slot, puts the gifts into the slots in order, centres
 * each one, moves its first child's renderer to S_PICK at order 0, and clears the caller's list. A
 * list with more gifts than slots throws.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zalmera
{
    public class GiftBox : MonoBehaviour
    {
        public int added;
        public List<BoxCollider2D> contList = new List<BoxCollider2D>();
        void Awake()
        {
            added = 0;
            foreach (var b in GetComponentsInChildren<BoxCollider2D>())
            {

                contList.Add(b);

            }
        }

        public void AddGift(List<GameObject> listGift)
        {
            added = 0;
            foreach (var slot in contList)
            {
                if (slot.transform.childCount != 0)
                {
                    // Destroy is deferred, so the old child is still present while new gifts are
                    // parented this frame; each slot loses only child 0.
                    Destroy(slot.transform.GetChild(0).gameObject);
                }
            }
            foreach (var g in listGift)
            {
                g.transform.SetParent(contList[added].transform);
                g.transform.localPosition = Vector3.zero;
                g.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName = "S_PICK";
                g.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 0;
                added++;
            }

            listGift.Clear();
        }
    }
}
