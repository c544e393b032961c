using UnityEngine;

namespace Zalmera
{
    public class BushSocket : MonoBehaviour
    {

        public SpriteRenderer dirt;

        private Container con;

        private void Start()
        {
            con = GetComponent<Container>();

            con.OnReceivedObject += HandleReceived;
            con.OnRemovedObject += HandleRemoved;
            dirt.enabled = con.IsEmpty;
        }

        private void HandleReceived(PickController pc)
        {
            dirt.enabled = false;
        }

        private void HandleRemoved(PickController pc)
        {
            dirt.enabled = true;
        }
    }
}
