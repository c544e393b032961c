// Stand-in for Unity's UnityEngine.UI.ScrollRect (the engine is not available here): state only.
namespace UnityEngine.UI
{
    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
    }
}
