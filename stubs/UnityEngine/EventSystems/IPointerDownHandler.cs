// Stand-in for Unity's UnityEngine.EventSystems.IPointerDownHandler (the engine is not available here).
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
