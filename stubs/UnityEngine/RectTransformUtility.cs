// Stand-in for Unity's UnityEngine.RectTransformUtility (the engine is not available here):
// canvases sit in screen space, so a screen point maps straight into the rectangle's space; with
// a camera (a canvas in front of it), the point is first taken into the world by that camera.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint));
            return true;
        }
    }
}
