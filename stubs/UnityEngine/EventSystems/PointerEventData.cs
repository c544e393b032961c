// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData (the engine is not available here).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position;
        public Vector2 pressPosition;
        public GameObject pointerPress;
        public GameObject pointerEnter;
        public int pointerId;
    }
}
