// Stand-in for Unity's UnityEngine.EventSystems.EventSystem (the engine is not available here):
// it answers what UI element lies under the pointer, and sends the pointer handlers (down, up,
// click, enter, exit) to the topmost one, bubbling up its parents, as Unity's does.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        static EventSystem _current;
        static GameObject pressed;
        static GameObject hovered;

        public static EventSystem current
        {
            get { return _current; }
            set { _current = value; }
        }

        internal override void EngineAwake()
        {
            _current = this;
        }

        public bool IsPointerOverGameObject()
        {
            return UnderPointer(Input.mousePosition).Any();
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return IsPointerOverGameObject();
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            raycastResults.AddRange(UnderPointer(eventData.position).Select(g => new RaycastResult { gameObject = g.gameObject }));
        }

        // Raycast-target graphics under a screen point, topmost first: by canvas sorting order,
        // then later in the hierarchy drawn on top.
        static IEnumerable<Graphic> UnderPointer(Vector2 screen)
        {
            var found = new List<KeyValuePair<Graphic, int>>();
            int depth = 0;
            foreach (GameObject root in Engine.Objects.Where(go => go.transform.parent == null).ToArray())
            {
                foreach (GameObject go in Engine.Tree(root))
                {
                    depth++;
                    if (!go.activeInHierarchy || !(go.transform is RectTransform))
                        continue;
                    foreach (Graphic g in go.GetComponents<Graphic>())
                    {
                        if (g.enabled && g.raycastTarget && ((RectTransform)go.transform).ScreenRect.Contains(screen))
                            found.Add(new KeyValuePair<Graphic, int>(g, depth));
                    }
                }
            }
            return found.OrderByDescending(p => SortingOrder(p.Key)).ThenByDescending(p => p.Value).Select(p => p.Key);
        }

        static int SortingOrder(Graphic g)
        {
            Canvas c = g.GetComponentInParent<Canvas>();
            return c == null ? 0 : c.sortingOrder;
        }

        static GameObject Handler<T>(GameObject start) where T : IEventSystemHandler
        {
            for (Transform t = start == null ? null : start.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponents<T>().Any(h => !(h is Behaviour) || ((Behaviour)(object)h).isActiveAndEnabled))
                    return t.gameObject;
            return null;
        }

        static void Execute<T>(GameObject target, PointerEventData data, System.Action<T, PointerEventData> send) where T : IEventSystemHandler
        {
            if (target == null)
                return;
            foreach (T h in target.GetComponents<T>())
            {
                try
                {
                    send(h, data);
                }
                catch (System.Exception e)
                {
                    Engine.Report(e);
                }
            }
        }

        // Called by the engine each frame with the pointer state of the frame.
        internal static void Process(bool down, bool up)
        {
            Vector2 pos = Input.mousePosition;
            Graphic top = UnderPointer(pos).FirstOrDefault();
            GameObject hit = top == null ? null : top.gameObject;
            var data = new PointerEventData(_current) { position = pos, pointerEnter = hit, pointerPress = pressed };
            GameObject enter = Handler<IPointerEnterHandler>(hit);
            if (hovered != enter)
            {
                Execute<IPointerExitHandler>(hovered, data, (h, d) => h.OnPointerExit(d));
                hovered = enter;
                Execute<IPointerEnterHandler>(hovered, data, (h, d) => h.OnPointerEnter(d));
            }
            if (down)
            {
                data.pressPosition = pos;
                GameObject target = Handler<IPointerDownHandler>(hit);
                Execute<IPointerDownHandler>(target, data, (h, d) => h.OnPointerDown(d));
                pressed = target ?? Handler<IPointerClickHandler>(hit);
                data.pointerPress = pressed;
            }
            if (up && pressed != null)
            {
                GameObject wasPressed = pressed;
                pressed = null;
                Execute<IPointerUpHandler>(wasPressed, data, (h, d) => h.OnPointerUp(d));
                GameObject click = Handler<IPointerClickHandler>(hit);
                if (click != null && (click == wasPressed || Handler<IPointerClickHandler>(wasPressed) == click))
                    Execute<IPointerClickHandler>(click, data, (h, d) => h.OnPointerClick(d));
            }
        }

        internal static void Forget()
        {
            _current = null;
            pressed = null;
            hovered = null;
        }
    }
}
