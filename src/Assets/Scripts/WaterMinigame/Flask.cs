using UnityEngine;

namespace Zalmera
{
    public class Flask : MonoBehaviour
    {
        public Color flask_Color;
    }
}
