/*
 * Shifts a received object along x only, so that its edges, measured from
 * pc.CalculateSpritesBound, stay within this object's BoxCollider2D width centred on
 * transform.position.x.
 */
using UnityEngine;

namespace Zalmera {
	public class ContainerSlipping : MonoBehaviour {

        private Container con;

		void Start () {
            con = GetComponent<Container>();
            con.OnReceivedObject += HandleReceived;
		}

        public  void HandleReceived(PickController pc)
        {
            float cardLeft = transform.position.x - GetComponent<BoxCollider2D>().size.x / 2;
            float cardRight = transform.position.x + GetComponent<BoxCollider2D>().size.x / 2;


            float pickLeft;
            float pickRight;
            Vector4 bounds = pc.CalculateSpritesBound();
            pickLeft = pc.transform.position.x - bounds.x;
            pickRight = pc.transform.position.x - bounds.y;

            // Example: if the card spans x 0 to 4 and pickLeft is -1, the object moves right by 1.
            if (pickLeft < cardLeft)
            {
                pc.transform.position += new Vector3(cardLeft - pickLeft, 0, 0);
            }

            if (pickRight > cardRight)
            {
                pc.transform.position -= new Vector3(pickRight - cardRight, 0, 0);
            }
        }
	}
}
