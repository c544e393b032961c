// Stand-in for Unity's UnityEngine.Input (the engine is not available here): reports the pointer
// that the host sets, for the current frame; "mouse 0" is its button. There is no keyboard.
namespace UnityEngine
{
    public static class Input
    {
        internal static bool held, down, up;

        public static Vector3 mousePosition { get; internal set; }

        public static int touchCount { get { return held ? 1 : 0; } }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        public static bool GetKey(string name)
        {
            return name == "mouse 0" && held;
        }

        public static bool GetKeyUp(string name)
        {
            return name == "mouse 0" && up;
        }
    }
}
