// Stand-in for Unity's UnityEngine.EventSystems.IPointerClickHandler (the engine is not available here).
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
