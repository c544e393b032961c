// Stand-in for Unity's UnityEngine.LineRenderer (the engine is not available here): keeps its points.
namespace UnityEngine
{
    public class LineRenderer : Renderer
    {
        public Vector3[] points = new Vector3[0];

        public void SetVertexCount(int count)
        {
            System.Array.Resize(ref points, count);
        }

        public void SetPositions(Vector3[] positions)
        {
            System.Array.Copy(positions, points, System.Math.Min(positions.Length, points.Length));
        }
    }
}
