using UnityEngine;

namespace Zalmera
{
    public class GarageSeeds : MonoBehaviour
    {
        public bool isLocked;
        public int seed;
    }
}
