using UnityEngine;

namespace Zalmera {
    //! Marks a character's second accessory socket (a Container beside it).
    public class Accessories2 : MonoBehaviour {
    }
}
