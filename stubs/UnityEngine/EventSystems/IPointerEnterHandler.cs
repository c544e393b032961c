// Stand-in for Unity's UnityEngine.EventSystems.IPointerEnterHandler (the engine is not available here).
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
