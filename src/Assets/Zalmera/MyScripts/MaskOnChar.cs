using UnityEngine;

namespace Zalmera {
    //! Marks a character's mask socket (a Container beside it).
    public class MaskOnChar : MonoBehaviour {
    }
}
