using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// A cross-promotion icon in the Games tray: the game it shows (set by AddToLayoutExample)
    /// </summary>
    public class UIButtonIconCrossPromo : MonoBehaviour
    {
        public games_id GameID;
    }
}
