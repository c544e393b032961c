/*
 * Prints the tag name of the container the mask is released over.
 */
using UnityEngine;
namespace Zalmera
{
    public class Mask : MonoBehaviour
    {
        PickController pc;
        // Use this for initialization
        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseUpCollHit += OnMouseUpCollHit;
        }

        private void OnMouseUpCollHit(Container con)
        {
            print(con.tagName);
        }
    }
}
