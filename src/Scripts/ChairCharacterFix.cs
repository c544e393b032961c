/*
 * Whenever the attached container receives an object, that object is moved to z = -1 and keeps its
 * x and y.
 */
using UnityEngine;
using Zalmera;

namespace Zalmera
{
public class ChairCharacterFix : MonoBehaviour
{
		Container con;

        void Start()
        {
        	con = GetComponent<Container>();
        	con.OnReceivedObject += HandleReceived;
        }

        void HandleReceived (PickController pc)
        {
        	pc.transform.position = new Vector3(pc.transform.position.x,pc.transform.position.y, -1f);
        }
    }
}
