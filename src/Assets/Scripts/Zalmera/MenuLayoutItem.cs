/*
 * Represents one thumbnail in a MenuLayout strip, tied to the world object it stands for. Update
 * eases rect toward TargetPosition whenever MenuLayout.Arrange sets UpdatePosition. A press sets
 * Track and scales the item up; if the mouse y rises above 0 before release, Click either raises
 * onClicked (Simple items) or, for an unlocked item, puts the world object at the mouse as the
 * picked object and removes and destroys this item. Locked items can be bought through
 * TryToUnlock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

namespace Zalmera
{
    public class MenuLayoutItem : MonoBehaviour, IPointerDownHandler
    {
        /// <summary>
        /// For prefab items this is the grandparent's RectTransform, so position changes move the
        /// whole prefab.
        /// </summary>
        [HideInInspector] public RectTransform rect;
        [HideInInspector] public MenuLayout layout;
        [HideInInspector]
        public MenuLayout.LayoutType layoutType;
        public float ItemHeight = 80f;
        public GameObject worldObject;
        public MenuLockItem lockObject;
        [HideInInspector]
        public bool UpdatePosition;
        [HideInInspector]
        public float TargetPosition;
        Image locked;
        /// <summary>
        /// True when the object had no parent at Awake; such items skip the lock overlay, the press
        /// scaling and the world-object handling.
        /// </summary>
        [HideInInspector]
        public bool Simple;

        public Action<MenuLayoutItem> onClicked;

        /// <summary>
        /// Listens to EventsManager.OnItemLockStateChanged, ignores other objects and mirrors
        /// lockObject.IsLocked on the overlay image.
        /// </summary>
        void LockStateChanged(GameObject obj)
        {
            if (obj == worldObject)
            {
                if (lockObject.IsLocked)
                {
                    locked.enabled = true;
                    locked.gameObject.SetActive(true);
                }
                else
                {
                    locked.enabled = false;
                    locked.gameObject.SetActive(false);
                }
            }
        }

        private void Awake()
        {
            // Root-level objects become simple items. Others take the RectTransform two levels up
            // and the lock image from their first child.
            if (transform.parent == null)
            {
                rect = GetComponent<RectTransform>();
                Simple = true;
                return;
            }
            rect = transform.parent.parent.GetComponent<RectTransform>();
            locked = transform.GetChild(0).GetComponent<Image>();
            EventsManager.Instance.OnItemLockStateChanged += LockStateChanged;
        }

        public void GoDirectlyToPos()
        {
            rect.anchoredPosition = new Vector2(TargetPosition, ItemHeight);
        }


        public Animator animator;

        /// <summary>
        /// The star counter and lock state change 0.8 s after the Buy animation starts.
        /// </summary>
        IEnumerator WaitToEvent()
        {
            animator.Play("Buy");
            yield return new WaitForSeconds(0.8f);
            MenuCanvas.Instance.UpdateStarsAmmount();
            MenuLockItem.SetLockState(worldObject, false);
        }
        /// <summary>
        /// Blocks further purchases once one has succeeded.
        /// </summary>
        bool Done = false;

        public void TryToUnlock()
        {
            if (Done == true) return;

            // Pays with lockObject's currency and price. If that fails and the currency is Iap,
            // the world object, the parent thumbnail texture and SecondaryPrice go to
            // CharacterUnlocker.
            if (MenuLockItem.CheckIfCurrencyIsEnough(lockObject.currency, lockObject.Price, true) == true)
            {
                Done = true;
                if (animator != null)
                {
                    StartCoroutine(WaitToEvent());
                }
                else
                {
                    MenuLockItem.SetLockState(worldObject, false);
                    MenuCanvas.Instance.UpdateStarsAmmount();
                }
            }
            else if (lockObject.currency == MenuLockItem.CurrencyType.Iap)
            {
                CharacterUnlocker.Instance.TryToUnlock(worldObject, this.gameObject.GetComponentInParent<RawImage>().texture, lockObject.SecondaryPrice);
            }
        }

        /// <summary>
        /// Eases the parent's scale to the given value at progress 14 per second, about 0.07 s.
        /// </summary>
        IEnumerator scale(float scale)
        {
            var i = 0f;
            Vector3 start = gameObject.transform.parent.gameObject.transform.localScale;
            while (i < 1f)
            {
                i += Time.deltaTime * 14f;
                if (i > 1f) i = 1f;
                gameObject.transform.parent.gameObject.transform.localScale = Vector3.Lerp(start, Vector3.one * scale, i);
                yield return null;
            }
        }

        bool Track;
        private void Update()
        {
            // Click fires only after a press on this item, while the button is still held and the
            // mouse y from InputManager is above 0; releasing first only scales the item back.
            if (Track == true)
            {
                if (Input.GetMouseButtonUp(0) == true)
                {
                    Track = false;
                    if (Simple == false)
                        StartCoroutine(scale(1f));
                }
                else if (InputManager.Instance.GetMousePosition.y > 0f)
                {
                    Click();
                }
            }

            if (UpdatePosition == false) return;

            float dif = Mathf.Abs(TargetPosition - rect.anchoredPosition.x);
            if (dif > 0.2f)
            {
                // A lerp scaled by frame time eases out: each frame closes 10*deltaTime of the
                // remaining gap, about 17% at 60 fps.
                rect.anchoredPosition = Vector2.Lerp(rect.anchoredPosition, new Vector2(TargetPosition, ItemHeight), 10f * Time.deltaTime);
            }
            else
            {
                UpdatePosition = false;
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            Track = true;
            if (Simple == false)
                StartCoroutine(scale(1.1f));
        }

        /// <summary>
        /// Simple items only report the click. Locked items ignore it. Unlocked ones reset the
        /// character's visibility, activate the world object at the mouse, start its pick, make it
        /// TopMost and raise its sorting order for dragging.
        /// </summary>
        void Click()
        {
            if (Simple == true)
            {
                Track = false;
                if (onClicked != null)
                    onClicked(this);
                return;
            }

            if (lockObject.IsLocked == true)
            {
                return;
            }

            CharController controller = worldObject.GetComponent<CharController>();
            PickController pickController = worldObject.GetComponent<PickController>();
            if (controller != null)
            {
                controller.ResetVis();
            }
            if (worldObject.activeInHierarchy == false)
                worldObject.SetActive(true);
            Vector3 Position = InputManager.Instance.GetMousePosition;
            Position.z = -999f;
            worldObject.transform.position = Position;
            pickController.MouseDown();
            InputManager.Instance.TopMost = pickController;
            pickController.SetSortingOrderTo(1011, "S_DRAG");

            // The item leaves the layout list before its parent object is destroyed, so Arrange no
            // longer counts it.
            layout.Remove(this);
            Destroy(transform.parent.gameObject);
        }
    }
}
