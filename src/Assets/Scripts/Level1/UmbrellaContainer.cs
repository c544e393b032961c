using UnityEngine;

namespace Zalmera
{
    public class UmbrellaContainer : MonoBehaviour
    {
        Container con;
        // Use this for initialization
        void Start()
        {
            con = GetComponent<Container>();
            con.OnReceivedObject += HandleReceived;
        }

        /// <summary>
        /// protects the umbrella from rotation (directional change) while being dropped into container
        /// </summary>
        /// <param name="pc">Pickcontroller</param>
        void HandleReceived(PickController pc)
        {
			//!if the umbrella is pointing left than flip it to the right
            if(pc.transform.localScale.x == -1)
            {
                // y and z are also reset to 1. Only an x of exactly -1 is corrected; other
                // negative x values stay.
                pc.transform.localScale = new Vector3(1, 1, 1);
            }
        }

    }
}
