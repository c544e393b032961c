/*
 * Declares a component carrying two public flags, onTable and onWall.
 */
using UnityEngine;
using Zalmera;

namespace Zalmera{
    public class CupOnWallorOntable : MonoBehaviour
    {
        public bool onTable;
        public bool onWall;

        void Start ()
        {
        }
    }
}
