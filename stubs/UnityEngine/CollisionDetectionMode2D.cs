// Stand-in for Unity's UnityEngine.CollisionDetectionMode2D (the engine is not available here).
namespace UnityEngine
{
    public enum CollisionDetectionMode2D
    {
        Discrete,
        Continuous
    }
}
