/*
 * Swaps the scheme's sprite. It shows the folded sprite while held. On release it restores the
 * sprite captured at Start only if it now sits in a Container, otherwise it stays folded.
 */
using UnityEngine;

namespace Zalmera
{
    public class Schemes : MonoBehaviour
    {
        public Sprite folded;
        PickController pc;
        Sprite schemes;


        void Start()
        {
            pc = GetComponent<PickController>();
            schemes = pc.GetComponentInChildren<SpriteRenderer>().sprite;
            pc.OnMouseUp += HandleMouseUp;
            pc.OnMouseDown += HandleMouseDown;
        }

        void HandleMouseDown()
        {
            pc.GetComponentInChildren<SpriteRenderer>().sprite = folded;
        }

        void HandleMouseUp()
        {

            if (GetComponentInParent<Container>() == null)
            {
                pc.GetComponentInChildren<SpriteRenderer>().sprite = folded;
            }
            else
            {
                pc.GetComponentInChildren<SpriteRenderer>().sprite = schemes;
            }
        }
    }
}
