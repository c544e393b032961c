using UnityEngine;

namespace Zalmera
{
    //! Marks a digging tool: on the ground it lies at its VerticalSprites.rotateZ.
    public class BuryHole : MonoBehaviour
    {
    }
}
