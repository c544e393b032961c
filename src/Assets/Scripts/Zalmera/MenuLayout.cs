/*
 * Runs a horizontally scrolling strip of item thumbnails that slides up from the bottom of the
 * canvas. Show and Hide set IsVisible at once and run AnimateRutine, which moves the strip's
 * anchored y and scales ButtonRect, keeping IsMoving set during the slide and setting isHidden
 * when it ends. Items enter through AddPrefab (a thumbnail texture plus its world object) or
 * AddPrefabDirectly. Add inserts each one into layoutItems in order of x, then the scroll width is
 * recomputed and Arrange gives every item a target x that MenuLayoutItem eases toward. A
 * GamesLayout strip skips all item handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Zalmera
{
    [RequireComponent(typeof(RectTransform))]
    public class MenuLayout : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// True between a pointer press and its release on this layout.
        /// </summary>
        public bool LayoutDragged;
        public RectTransform ButtonRect;

        RectTransform rect;
        public LayoutType layoutType;
        [HideInInspector]
        public bool IsVisible;
        MenuLayoutScroll scroll;
        ScrollRect scrollRect;

        /// <summary>
        /// Slot geometry in canvas units: gap, slot width and strip height. AnimationSpeed is slide
        /// progress per second, so 4 gives a 0.25 s slide.
        /// </summary>
        public float SpaceBetwen = 10f;
        public List<MenuLayoutItem> layoutItems = new List<MenuLayoutItem>();

        public int ItemWidth = 190;
        public float Height = 240f;
        public float AnimationSpeed = 4f;
        /// <summary>
        /// Changes only when AnimateRutine finishes, unlike IsVisible.
        /// </summary>
        public bool isHidden = true;

        public Transform ItemsTransform;
        public bool IsMoving = false;

        public GameObject itemPrefab;

        public void OnPointerDown(PointerEventData eventData)
        {
            LayoutDragged = true;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            LayoutDragged = false;
        }

        /// <summary>
        /// Turns off horizontal scrolling while a character is being dragged, so the drag does not
        /// also scroll the strip.
        /// </summary>
        void OnCharacterDragState(bool state)
        {
            if (state == true)
            {
                scrollRect.horizontal = false;
            }
            else
            {
                scrollRect.horizontal = true;
            }
        }

        private void Awake()
        {
            Help.FillComponent<RectTransform>(gameObject, ref rect);
            Help.FillComponent<MenuLayoutScroll>(gameObject, ref scroll, Help.Fill.Child);
            Help.FillComponent<ScrollRect>(gameObject, ref scrollRect);
            // Bottom-center anchors make anchoredPosition.y the strip's height above the canvas
            // bottom, which Show and Hide animate.
            rect.anchorMin = new Vector2(0.5f, 0f);
            rect.anchorMax = new Vector2(0.5f, 0f);

            EventsManager.Instance.OnCharacterDragState += OnCharacterDragState;
        }

        public void SetWidth(float width)
        {
            // The strip is the given width minus the x inset on both sides; width 1280 with
            // anchoredPosition.x 40 gives 1200.
            rect.sizeDelta = new Vector2(width - rect.anchoredPosition.x * 2f, Height);
            scroll.SetWidth(width);
            scroll.SetDefaultWidth(width);
        }

        /// <summary>
        /// Starts from the current position, so a new call continues from where the last one
        /// stopped. ButtonRect is lerped from its current scale each frame, so it nears the target
        /// faster than linearly.
        /// </summary>
        IEnumerator AnimateRutine(float yPos, float scale)
        {
            IsMoving = true;

            var i = 0.0f;
            var start = rect.anchoredPosition;
            var end = rect.anchoredPosition;
            end.y = yPos;
            while (i < 1.0)
            {
                i += AnimationSpeed * Time.deltaTime;
                if (i > 1f) i = 1f;
                rect.anchoredPosition = Vector2.Lerp(start, end, i);
                ButtonRect.localScale = Vector2.Lerp(ButtonRect.localScale, new Vector2(scale, scale) , i);
                yield return null;
            }
            IsMoving = false;

            // A negative target means hidden: Hide uses -Height*2 and Show uses Height/2.
            if (yPos < 0f)
            {
                isHidden = true;
            }
            else
            {
                isHidden = false;
            }
        }

        /// <summary>
        /// With Height 240 the strip rises to y 120 and its button grows to 1.2.
        /// </summary>
        public void Show()
        {
            IsVisible = true;
            StartCoroutine(AnimateRutine(Height / 2f, 1.2f));
        }

        /// <summary>
        /// With Height 240 the strip drops to y -480 and its button returns to 1.
        /// </summary>
        public void Hide()
        {
            IsVisible = false;
            StartCoroutine(AnimateRutine(-Height * 2f, 1f));
        }

        public enum LayoutType : byte
        {
            CharactersLayout,
            ClothesLayout,
            GamesLayout
        }

        /// <summary>
        /// Content width for n items is n slots plus n-1 gaps plus half a slot of padding (integer
        /// division). With 3 items, width 190 and gap 10: 570 + 20 + 95 = 685. It returns -1 when
        /// empty or for GamesLayout, which sends callers to the default width.
        /// </summary>
        public float CalculateWidth()
        {
            if (layoutType == LayoutType.GamesLayout) return -1f;

            if (layoutItems.Count == 0) return -1f;
            return layoutItems.Count * ItemWidth + SpaceBetwen * (layoutItems.Count - 1) + ItemWidth / 2;
        }

        /// <summary>
        /// Item i targets ItemWidth*i + SpaceBetwen*(i-1) minus leftEdge. With a scroll width of
        /// 1200, leftEdge is 600 - 95 - 10 = 495, so item 0 targets -505, item 1 -305 and item 2
        /// -105.
        /// </summary>
        void Arrange()
        {
            if (layoutType == LayoutType.GamesLayout) return;

            float leftEdge = this.scroll.rect.sizeDelta.x / 2f - ItemWidth / 2 - SpaceBetwen;
            for (int i = 0; i < layoutItems.Count; i++)
            {
                float amount = (float)ItemWidth * (float)i + SpaceBetwen * ((float)i - 1);
                amount -= leftEdge;
                layoutItems[i].UpdatePosition = true;
                layoutItems[i].TargetPosition = amount;
            }
        }

        /// <summary>
        /// Destroys the first matching item's grandparent, the object Add places under
        /// ItemsTransform, then resizes the scroll and arranges the rest.
        /// </summary>
        public void Remove(GameObject itm)
        {
            if (layoutType == LayoutType.GamesLayout) return;

            for (int i = 0; i < layoutItems.Count; i++)
            {
                if (layoutItems[i].worldObject == itm)
                {
                    Destroy(layoutItems[i].transform.parent.parent.gameObject);
                    layoutItems.RemoveAt(i);
                    float width = CalculateWidth();
                    // Content wider than the strip makes the scroll that wide; otherwise the
                    // scroll goes back to default width, and a -1 from CalculateWidth also ends up
                    // here.
                    if (width > rect.sizeDelta.x)
                    {
                        scroll.SetWidth(width);
                    }
                    else
                    {
                        scroll.SetDefaultWidth(0);
                    }
                    Arrange();
                    break;
                }
            }
        }

        /// <summary>
        /// Only takes the item off the list and re-lays the strip; the caller destroys its object,
        /// as MenuLayoutItem.Click does.
        /// </summary>
        public void Remove(MenuLayoutItem itm)
        {
            if (layoutType == LayoutType.GamesLayout) return;

            layoutItems.Remove(itm);
            float width = CalculateWidth();
            if (width > rect.sizeDelta.x)
            {
                scroll.SetWidth(width);
            }
            else
            {
                scroll.SetDefaultWidth(0);
            }
            Arrange();
        }

        /// <summary>
        /// Inserts the item before the first item to its right. The nearest existing item by
        /// anchored x is found, and the new item goes after it if its x is equal or larger.
        /// Example: items at -500, -300 and -100 with a new item at -250: the nearest is -300 (50
        /// away), -250 &gt;= -300, so it lands at index 2, between -300 and -100.
        /// </summary>
        void Add(MenuLayoutItem itm, bool toParent = true)
        {
            if (layoutType == LayoutType.GamesLayout) return;

            if (toParent)
            {
                itm.transform.parent.parent.SetParent(ItemsTransform);
                itm.transform.parent.parent.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                itm.transform.SetParent(ItemsTransform);
                itm.transform.localScale = new Vector3(1f, 1f, 1f);
            }

            itm.layout = this;
            itm.layoutType = layoutType;
            // The first item keeps its current x as its target and snaps there; no resize or
            // Arrange runs for it.
            if (layoutItems.Count == 0)
            {
                layoutItems.Add(itm);
                layoutItems[0].TargetPosition = layoutItems[0].GetComponent<RectTransform>().anchoredPosition.x;
                layoutItems[0].GoDirectlyToPos();
            }
            else
            {
                // 9999 serves as a large starting distance for the nearest-item search.
                float anchorMinX = 9999f;
                int minIndex = 0;
                for (int i = 0; i < layoutItems.Count; i++)
                {
                    if (itm == layoutItems[i]) continue;
                    float calc = Mathf.Abs(itm.rect.anchoredPosition.x - layoutItems[i].rect.anchoredPosition.x);
                    if (calc < anchorMinX)
                    {
                        minIndex = i;
                        anchorMinX = calc;
                    }
                }
                if (itm.rect.anchoredPosition.x >= layoutItems[minIndex].rect.anchoredPosition.x) minIndex++;
                List<MenuLayoutItem> MenuItems = new List<MenuLayoutItem>();
                for (int i = minIndex; i < layoutItems.Count; i++)
                {
                    MenuItems.Add(layoutItems[i]);
                }
                if (MenuItems.Count > 0)
                {
                    for (int i = 0; i < MenuItems.Count; i++)
                    {
                        layoutItems.Remove(MenuItems[i]);
                    }
                    layoutItems.Add(itm);
                    for (int i = 0; i < MenuItems.Count; i++)
                    {
                        layoutItems.Add(MenuItems[i]);
                    }
                }
                else
                {
                    layoutItems.Add(itm);
                }

                float width = CalculateWidth();
                if (width > rect.sizeDelta.x)
                {
                    scroll.SetWidth(width);
                }
                else
                {
                    scroll.SetDefaultWidth(0);
                }
                Arrange();
            }
        }

        /// <summary>
        /// Matches by world object; a GamesLayout always answers false.
        /// </summary>
        public bool ItemExists(GameObject ob)
        {
            if (layoutType == LayoutType.GamesLayout) return false;
            for (int i = 0; i < layoutItems.Count; i++)
            {
                if (ob == layoutItems[i].worldObject)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Instantiates itemPrefab under ItemsTransform with the texture in its RawImage. It links
        /// the item to the world object and to that object's MenuLockItem, which must be present,
        /// and shows the first-child lock overlay with its StarsBar only when the item is locked.
        /// </summary>
        public void AddPrefab(RenderTexture texture, GameObject pointer, bool Snap = true, bool toMouse = false)
        {
            if (layoutType == LayoutType.GamesLayout) return;

            GameObject itm = Instantiate(itemPrefab, ItemsTransform.position, Quaternion.identity);
            itm.GetComponentInChildren<RawImage>().texture = null;
            Resources.UnloadUnusedAssets();
            itm.GetComponentInChildren<RawImage>().texture = texture;
            itm.transform.SetParent(ItemsTransform);
            itm.transform.localScale = new Vector3(1f, 1f, 1f);

            MenuLayoutItem menuItem = itm.GetComponentInChildren<MenuLayoutItem>();
            if (menuItem.rect == null) Help.FillComponent<RectTransform>(itm, ref menuItem.rect);
            menuItem.layout = this;
            menuItem.layoutType = this.layoutType;
            menuItem.worldObject = pointer;
            MenuLockItem lockItem = pointer.GetComponent<MenuLockItem>();
            menuItem.lockObject = lockItem;
            if (lockItem.IsLocked == true)
            {
                menuItem.transform.GetChild(0).GetComponent<Image>().enabled = true;
                menuItem.transform.GetChild(0).gameObject.SetActive(true);

                StarsBar stars = menuItem.transform.GetChild(0).GetComponentInChildren<StarsBar>();
                stars.SetLock(lockItem);
                stars.StarsChanged();
            }
            else
            {
                menuItem.transform.GetChild(0).GetComponent<Image>().enabled = false;
                menuItem.transform.GetChild(0).gameObject.SetActive(false);
            }

            // A dropped item starts at the mouse and, with Snap false, slides to the slot Arrange
            // gives it.
            if (toMouse == true)
            {
                Vector3 mPos = InputManager.Instance.GetMousePosition;
                mPos.z = 0f;
                itm.transform.position = mPos;
            }

            this.Add(menuItem);
            if (Snap)
            {
                menuItem.GoDirectlyToPos();
            }
        }

        /// <summary>
        /// Wraps an existing UI object at runtime: the object itself, not a grandparent, is
        /// parented under ItemsTransform.
        /// </summary>
        public void AddPrefabDirectly(GameObject UiObject, bool snap)
        {
            if (layoutType == LayoutType.GamesLayout) return;
            MenuLayoutItem menuItem = UiObject.AddComponent<MenuLayoutItem>();
            this.Add(menuItem, false);
            if (snap)
            {
                menuItem.GoDirectlyToPos();
            }
        }
    }
}
