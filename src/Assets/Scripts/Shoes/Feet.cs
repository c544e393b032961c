/*
 * Tracks whether a character's feet container holds a shoe. Whenever a shoe is present or arrives,
 * it has the character's ClothSetup restack the shoe depth and the character's PickController
 * recompute its collider base point.
 */
using UnityEngine;

namespace Zalmera {
    public class Feet : MonoBehaviour {

        Container con;
        [HideInInspector]
        public bool hasShoe;

        void Start() {
            con = GetComponent<Container>();
            con.OnReceivedObject += HandleReceivedObject;
            // A child present at start counts as a shoe already worn, and the container is told
            // not to set that child's z to zero.
            if (transform.childCount > 0) {
                hasShoe = true;
                con.setZtoZero = false;
                GetComponentInParent<CharController>().GetComponentInChildren<ClothSetup>().setShoeZPosition();
            }
            GetComponentInParent<CharController>().GetComponent<PickController>().CalculatePolyBasePoint();

        }

        void HandleReceivedObject(PickController pc) {
            // Nothing is updated when the character wears no ClothSetup.
            if (GetComponentInParent<CharController>().GetComponentInChildren<ClothSetup>() != null) {
                hasShoe = true;
                GetComponentInParent<CharController>().GetComponentInChildren<ClothSetup>().setShoeZPosition();
                GetComponentInParent<CharController>().GetComponent<PickController>().CalculatePolyBasePoint();
            }
        }

    }
}
