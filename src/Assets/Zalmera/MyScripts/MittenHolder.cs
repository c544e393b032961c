using UnityEngine;

namespace Zalmera {
    //! A mitten a character can wear.
    public class MittenHolder : MonoBehaviour {

        //! takes the mitten out of the character's socket: the socket and the mitten are told it was removed
        public void RemoveMitten() {
            transform.parent.GetComponent<Container>().Remove(GetComponent<PickController>());
        }
    }
}
