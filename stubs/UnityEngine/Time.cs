// Stand-in for Unity's UnityEngine.Time (the engine is not available here): advanced by the
// host one fixed frame at a time.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1f;
    }
}
