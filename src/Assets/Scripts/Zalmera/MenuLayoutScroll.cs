using UnityEngine;

namespace Zalmera
{
    // The scrolled content of a menu layout: as wide as its items, else its default width.
    [RequireComponent(typeof(RectTransform))]
    public class MenuLayoutScroll : MonoBehaviour
    {
        [HideInInspector] public RectTransform rect;
        float defaultWidth;

        void Awake()
        {
            rect = GetComponent<RectTransform>();
            defaultWidth = rect.sizeDelta.x;
        }

        public void SetWidth(float width)
        {
            rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
        }

        public void SetDefaultWidth(float width)
        {
            if (width > 0f)
                defaultWidth = width;
            SetWidth(defaultWidth);
        }
    }
}
