// Stand-in for Unity's UnityEngine.Canvas (the engine is not available here): a screen-space
// canvas; as root it fills the screen, one unit a pixel. Its sortingOrder orders pointer hits.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public int sortingOrder;

        internal void FitScreen()
        {
            RectTransform rt = transform as RectTransform;
            if (rt == null || rt.parent != null)
                return;
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.zero;
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(Screen.width, Screen.height);
            rt.anchoredPosition = new Vector2(Screen.width / 2f, Screen.height / 2f);
            rt.localScale = Vector3.one;
        }

        internal override void EngineAwake()
        {
            FitScreen();
        }
    }
}
