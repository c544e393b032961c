// Stand-in for Unity's UnityEngine.RectTransformUtility (the engine is not available here):
// canvases sit in screen space, so a screen point maps straight into the rectangle's space.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}
