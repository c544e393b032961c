// Stand-in for Unity's UnityEngine.GUIStyle (the engine is not available here): editor styling, state only.
namespace UnityEngine
{
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }
}
