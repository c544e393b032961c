/*
 * Marker component carrying only an isOnTable flag for other code to read; Start does nothing.
 */
using UnityEngine;

namespace Zalmera
{
    public class SoftEdgeCollider : MonoBehaviour
    {
        public bool isOnTable;

        void Start()
        {

        }
    }
}
