// Stand-in for Unity's UnityEngine.GUIStyleState (the engine is not available here): state only.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor;
    }
}
