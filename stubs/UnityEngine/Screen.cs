// Stand-in for Unity's UnityEngine.Screen (the engine is not available here): the size the host sets.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
    }
}
