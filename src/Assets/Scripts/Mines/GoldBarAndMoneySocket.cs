/*
 * Reveals one more gold bar sprite each time this object's Container receives an item. The linked
 * spawner's spawn count is used as the index of the next bar.
 */
using UnityEngine;

namespace Zalmera {
    public class GoldBarAndMoneySocket : MonoBehaviour {
        public SpriteRenderer[] goldbars;
        public ObjectSpawner goldbarSpawner;
        private Container con;

        void Start() {
            con = GetComponent<Container>();
            con.OnReceivedObject += HandleReceived;
        }

        void HandleReceived(PickController pc) {
            goldbarSpawner.GetComponent<GoldBarAndMoneySpawner>().invokingCancel();
            // A count of 0 enables the first bar. The increment that follows makes the next drop
            // enable the second bar.
            goldbars[goldbarSpawner.nrOfSpawns].enabled = true;
            goldbarSpawner.nrOfSpawns++;
        }
    }
}
