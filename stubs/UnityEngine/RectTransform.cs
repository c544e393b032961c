// Stand-in for Unity's UnityEngine.RectTransform (the engine is not available here): a rectangle
// laid out in its parent's rectangle by anchors, pivot, size delta and anchored position, which it
// keeps as Unity does (its local position follows from them). A root rectangle (a screen-space
// canvas) sits in the screen, one world unit a pixel.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 anchoredPosition;
        float z;

        Rect ParentRect
        {
            get
            {
                RectTransform p = parent as RectTransform;
                return p != null ? p.rect : new Rect(0, 0, Screen.width, Screen.height);
            }
        }

        Vector2 AnchorReference
        {
            get
            {
                Rect p = ParentRect;
                Vector2 a = new Vector2(Mathf.Lerp(anchorMin.x, anchorMax.x, pivot.x), Mathf.Lerp(anchorMin.y, anchorMax.y, pivot.y));
                return new Vector2(p.x + a.x * p.width, p.y + a.y * p.height);
            }
        }

        public Rect rect
        {
            get
            {
                Rect p = ParentRect;
                Vector2 size = new Vector2((anchorMax.x - anchorMin.x) * p.width + sizeDelta.x, (anchorMax.y - anchorMin.y) * p.height + sizeDelta.y);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        public override Vector3 localPosition
        {
            get
            {
                Vector2 p = AnchorReference + anchoredPosition;
                return new Vector3(p.x, p.y, z);
            }
            set
            {
                anchoredPosition = (Vector2)value - AnchorReference;
                z = value.z;
            }
        }

        internal override void CopyLocal(Transform other)
        {
            RectTransform r = other as RectTransform;
            if (r != null)
            {
                anchorMin = r.anchorMin;
                anchorMax = r.anchorMax;
                pivot = r.pivot;
                sizeDelta = r.sizeDelta;
            }
            base.CopyLocal(other);
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                sizeDelta -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                sizeDelta += offset;
                anchoredPosition += Vector2.Scale(offset, pivot);
            }
        }

        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin));
            corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax));
            corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
        }

        // The rectangle on screen, for pointer hits (screen-space canvases: world units are pixels).
        internal Rect ScreenRect
        {
            get
            {
                var c = new Vector3[4];
                GetWorldCorners(c);
                float xMin = Mathf.Min(c[0].x, c[2].x), xMax = Mathf.Max(c[0].x, c[2].x);
                float yMin = Mathf.Min(c[0].y, c[2].y), yMax = Mathf.Max(c[0].y, c[2].y);
                return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
            }
        }
    }
}
