// Stand-in for Unity's UnityEngine.EventSystems.RaycastResult (the engine is not available here).
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
