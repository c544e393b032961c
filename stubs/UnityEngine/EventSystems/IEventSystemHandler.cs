// Stand-in for Unity's UnityEngine.EventSystems.IEventSystemHandler (the engine is not available here).
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
