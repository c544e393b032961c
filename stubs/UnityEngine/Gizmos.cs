// Stand-in for Unity's UnityEngine.Gizmos (the engine is not available here): editor drawing, a no-op.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
