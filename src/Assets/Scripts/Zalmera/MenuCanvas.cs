/*
 * Runs a bottom menu of sliding item strips: in Awake it sets the canvas to scale with screen size
 * against a 1280x960 reference and collects every child MenuLayout and MenuButton. Button presses
 * go through SwapToLayout, which toggles one layout and hides the rest. When visibility goes from
 * no layout shown to some, or back, it raises LayoutsStatusChanged and starts MoveCamera, which
 * slides the ScreenManager transform by menuHeight while ramping bonusHeight. Adding a world
 * object goes through waitEndOfFrame, which renders it with ScreenshotCamera into a new 256x512
 * RenderTexture and hands that to MenuLayout.AddPrefab; the camera's layer reads 4 while a capture
 * is in progress. Scene loads reported by EventsManager hide the menu on the main menu and show it
 * elsewhere, and Restore reloads the scene that PressedHome left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Zalmera
{
    [RequireComponent(typeof(CanvasScaler))]
    [RequireComponent(typeof(Canvas))]
    public class MenuCanvas : MonoBehaviour
    {
        /// <summary>
        /// Reference resolution for the CanvasScaler; Start also gives XREZ to every layout as its
        /// width.
        /// </summary>
        const int XREZ = 1280;
        const int YREZ = 960;

        /// <summary>
        /// Assigned in Awake to the newest instance; other classes reach the menu through it.
        /// </summary>
        public static MenuCanvas Instance;

        /// <summary>
        /// Menu offset animated by MoveCamera, 0 when closed and menuHeight when fully open;
        /// HideMenu compares it with menuHeight to decide whether to slide back.
        /// </summary>
        public float bonusHeight;
        public float menuHeight;

        /// <summary>
        /// True once any layout has finished a Show animation (isHidden false); IsAnyLayoutVisible
        /// instead reads the flag that Show and Hide set at their start.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                for (int i = 0; i < childLayout.Length; i++)
                {
                    if (childLayout[i] != null)
                    {
                        if (childLayout[i].isHidden == false)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// True while any layout's AnimateRutine is running.
        /// </summary>
        public bool IsMenuInMotion
        {
            get
            {
                for (int i = 0; i < childLayout.Length; i++)
                {
                    if (childLayout[i] != null)
                    {
                        if (childLayout[i].IsMoving == true)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public Text StarsAmmount;
        public Image StarsImage;

        CanvasScaler scaler;
        MenuLayout[] childLayout;
        MenuButton[] menuButtons;
        EventSystem eventSystem;
        public Camera ScreenshotCamera;

        Texture2D tex;

        public bool MenuIsActive;

        float InitialCameraPos;
        /// <summary>
        /// True for the whole run of MoveCamera; CanPressButton refuses presses while it is set.
        /// </summary>
        bool CameraMoving;

        /// <summary>
        /// Counts captures and is used only to name each RenderTexture.
        /// </summary>
        int countTexture = 0;

        public GameObject big_prefab, medium_prefab, small_prefab;

        public Action StarsAmmountChanged;

        /// <summary>
        /// Base progress per second for MoveCamera, before its opening or closing factor is
        /// applied.
        /// </summary>
        public float SwapSpeed;

        void Awake()
        {
            Instance = this;

            Help.FillComponent<CanvasScaler>(gameObject, ref scaler);

            // With ScaleWithScreenSize and a 1280x960 reference, layout widths and heights stay in
            // reference units on any screen size.
            scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            scaler.referenceResolution = new Vector2(XREZ, YREZ);
            // These arrays are filled once, so the lookups below do not see layouts or buttons
            // added later; SetButtonsState queries the buttons again.
            childLayout = gameObject.GetComponentsInChildren<MenuLayout>();
            menuButtons = gameObject.GetComponentsInChildren<MenuButton>();
            eventSystem = EventSystem.current;
            // IsOverGameObject raycasts through this field.
            eventsystem = FindObjectOfType<EventSystem>();
        }

        /// <summary>
        /// Rebuilds the star counter text from GameManager and then notifies StarsAmmountChanged
        /// listeners.
        /// </summary>
        public void UpdateStarsAmmount()
        {
            StarsAmmount.text = "X" + GameManager.Instance.StarsColected;
            if (StarsAmmountChanged != null) StarsAmmountChanged();
        }

        void Start()
        {
            for (int i = 0; i < childLayout.Length; i++)
            {
                // Each layout is sized to the 1280 reference width.
                childLayout[i].SetWidth(XREZ);
            }
            if (menuButtons == null || menuButtons.Length == 0)
            {
                InitialCameraPos = ScreenManager.Instance.transform.position.y;
            }

            UpdateStarsAmmount();

            // The menu starts closed, and any layout already flagged visible is hidden here.
            HideMenu();
            // Subscribed after the initial hide, so from now on the menu follows each scene load.
            EventsManager.Instance.OnLoadScene += SceneChanged;
        }

        /// <summary>
        /// A true status opens the menu: the camera moves down by menuHeight and bonusHeight ramps
        /// from 0 to menuHeight; false reverses both. Opening uses SwapSpeed/1.05 and closing
        /// SwapSpeed*1.95. With SwapSpeed 2, opening progresses 1.905 per second and takes about
        /// 0.525 s, while closing progresses 3.9 per second and takes about 0.256 s.
        /// </summary>
        IEnumerator MoveCamera(bool status)
        {
            CameraMoving = true;
            float progress = 0f;

            // Start and Stop are read once, so the slide is relative to where the camera is when
            // the coroutine begins.
            Vector3 Start = ScreenManager.Instance.transform.position;
            Vector3 Stop = Start;
            if (status)
            {
                Stop.y -= menuHeight;
            }
            else
            {
                Stop.y += menuHeight;
            }

            float Speed = SwapSpeed;
            if (status)
            {
                Speed /= 1.05f;
            }
            else
            {
                Speed *= 1.95f;
            }
            while (progress < 1f)
            {
                progress += Speed * Time.deltaTime;
                // Clamping makes the last frame land exactly on Stop and on 0 or menuHeight.
                if (progress > 1f) progress = 1f;
                if (status == true)
                {
                    bonusHeight = Mathf.Lerp(0f, menuHeight, progress);
                }
                else
                {
                    bonusHeight = Mathf.Lerp(menuHeight, 0f, progress);
                }
                ScreenManager.Instance.transform.position = Vector3.Lerp(Start, Stop, progress);
                yield return null;
            }
            CameraMoving = false;
        }

        /// <summary>
        /// Every caller shown invokes this only after the any-visible state has flipped, so opens
        /// and closes alternate.
        /// </summary>
        void StatusChanged(bool status)
        {
            StartCoroutine(MoveCamera(status));
        }

        /// <summary>
        /// Handler for EventsManager.OnLoadScene. The main menu scene closes the menu, and any
        /// other scene shows it unless it is already active.
        /// </summary>
        void SceneChanged(Scene.Type type)
        {
            if (type == Scene.Type.MainMenu)
            {
                HideMenu();
                return;
            }
            if (MenuIsActive == false)
            {
                ShowMenu();
            }
        }

        /// <summary>
        /// Found with FindObjectOfType in Awake; the pointer checks in IsOverGameObject use it.
        /// </summary>
        EventSystem eventsystem;
        /// <summary>
        /// Keeps the captured object's position across the frame wait in waitEndOfFrame.
        /// </summary>
        Vector3 initialPos;

        /// <summary>
        /// Raised once a captured object has been handed to a layout.
        /// </summary>
        public Action<GameObject> OnAddToMenu;

        /// <summary>
        /// Scene left by PressedHome; Restore treats MainMenu as nothing to return to.
        /// </summary>
        Scene.Type saved;

        /// <summary>
        /// Returns true for the first raycast hit, in EventSystem result order, whose GameObject
        /// has a T component, and writes that component to Obj. The gate checks pointer id 0, while
        /// the raycast uses Input.mousePosition. In a generic method `!=` compares references, so
        /// the extra Equals(null) check catches the null-like objects Unity returns for missing or
        /// destroyed components.
        /// </summary>
        public bool IsOverGameObject<T>(ref T Obj)
        {
            if (eventsystem.IsPointerOverGameObject(0))
            {
                PointerEventData pointerData = new PointerEventData(EventSystem.current);
                pointerData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                var results = new List<RaycastResult>();
                eventsystem.RaycastAll(pointerData, results);

                if (results.Count > 0)
                {
                    foreach (RaycastResult item in results)
                    {
                        Obj = item.gameObject.GetComponent<T>();
                        if (Obj != null && !Obj.Equals(null))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The argument is true when at least one layout became visible, and false when all closed.
        /// </summary>
        public Action<bool> LayoutsStatusChanged;

        /// <summary>
        /// Layouts still animating are skipped and keep their state. The camera slides back only if
        /// this call turned the last visible layout off.
        /// </summary>
        public void HideLayouts()
        {
            bool oldStatus = IsAnyLayoutVisible();
            foreach (var child in childLayout)
            {
                if (child.IsVisible && child.IsMoving == false)
                {
                    child.Hide();
                }
            }
            bool newStatus = IsAnyLayoutVisible();
            if (oldStatus != newStatus)
            {
                if (LayoutsStatusChanged != null) LayoutsStatusChanged(newStatus);
                StatusChanged(newStatus);
            }
        }

        /// <summary>
        /// Duplicates are rejected by checking the world object with ItemExists, and the capture
        /// itself runs in waitEndOfFrame. Offset raises or lowers the object at the capture spot,
        /// and background, if given, is shown there only for the shot.
        /// </summary>
        public void AddItemToLayout(GameObject obj, MenuLayout.LayoutType layoutType, bool wasDropped, float Offset, Transform background = null)
        {
            MenuLayout lay = GetLayout(layoutType);
            if (lay != null && lay.ItemExists(obj) == false)
            {
                StartCoroutine(waitEndOfFrame(obj, lay, wasDropped, Offset, background));
            }
        }

        public void RemoveFromLayout(GameObject obj, MenuLayout.LayoutType layoutType)
        {
            MenuLayout lay = GetLayout(layoutType);
            if (lay != null)
            {
                lay.Remove(obj);
            }
        }

        /// <summary>
        /// Used for drops. It succeeds only when the pointer is over a layout of the requested
        /// type, and it passes wasDropped true so the new item starts at the mouse instead of
        /// snapping.
        /// </summary>
        public bool AddIfOverUI(GameObject obj, MenuLayout.LayoutType layoutType, float Offset)
        {
            MenuLayout lay = null;
            if (Instance.IsOverGameObject<MenuLayout>(ref lay))
            {
                if (lay.layoutType == layoutType)
                {
                    AddItemToLayout(obj, layoutType, true, Offset, null);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The capture takes one frame: the object is isolated, reset and moved, ScreenshotCamera
        /// targets a fresh RenderTexture, and after WaitForEndOfFrame everything is restored and
        /// the texture becomes the layout item's thumbnail.
        /// </summary>
        IEnumerator waitEndOfFrame(GameObject obj, MenuLayout Layout, bool wasDropped, float Offset, Transform background)
        {
            // Layer 4 marks a capture in progress; waiting here keeps this capture from
            // retargeting the camera while another one is rendering.
            while (ScreenshotCamera.gameObject.layer == 4)
            {
                yield return null;
            }

            CharController contr = obj.GetComponent<CharController>();
            // A character that is currently visible is captured only if it is the object
            // InputManager holds as TopMost; otherwise the add is dropped without changes.
            if (contr != null && contr.visibilityObject.isVisible == true)
            {
                if (obj.gameObject.GetComponent<PickController>() != InputManager.Instance.TopMost)
                {
                    yield break;
                }
            }

            Transform parent = obj.transform.parent;
            // Unparenting makes the identity scale and rotation below apply in world terms;
            // parent, scale and both rotations are restored after the shot.
            obj.transform.parent = null;

            EmotionManager.Instance.HideEmotionUI();

            ScreenshotCamera.gameObject.SetActive(true);
            ScreenshotCamera.gameObject.layer = 4;
            Vector3 scale = obj.transform.localScale;
            Vector3 rot = obj.transform.eulerAngles;
            Vector3 localrot = obj.transform.localEulerAngles;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            countTexture++;

            obj.GetComponent<Rigidbody2D>().isKinematic = true;
            RenderTexture atex = new RenderTexture(256, 512, 0, RenderTextureFormat.Default);
            atex.name = "Screenshot_" + countTexture;
            initialPos = obj.transform.position;
            // Moves the object, and the background if there is one, to a fixed spot set by Offset;
            // Offset 20 gives y -80.
            obj.transform.position = new Vector3(-100f, -100f + Offset, 0f);
            if (background != null)
            {
                background.gameObject.SetActive(true);
                background.position = new Vector3(-100f, -100f + Offset, 0f);
            }
            ScreenshotCamera.targetTexture = atex;
            // The frame renders into atex during this wait, so the restore steps below run after
            // the shot is taken.
            yield return new WaitForEndOfFrame();
            if (background != null)
            {
                background.gameObject.SetActive(false);
                background = null;
            }
            ScreenshotCamera.gameObject.layer = 0;
            ScreenshotCamera.gameObject.SetActive(false);
            obj.transform.position = initialPos;
            obj.transform.localScale = scale;
            obj.transform.eulerAngles = rot;
            obj.transform.localEulerAngles = localrot;
            obj.transform.parent = parent;
            // The world object is switched off while it sits in the menu; MenuLayoutItem.Click
            // activates it again.
            obj.SetActive(false);
            ScreenshotCamera.targetTexture = null;
            // Items that were not dropped snap straight to their slot. Dropped ones start at the
            // mouse and slide into place.
            if (wasDropped == false)
            {
                Layout.AddPrefab(atex, obj, true);
            }
            else
            {
                Layout.AddPrefab(atex, obj, false, true);
            }

            if (OnAddToMenu != null)
            {
                OnAddToMenu(obj);
            }
        }

        /// <summary>
        /// True whenever a hit under the pointer has a RectTransform, that is, any UI element.
        /// </summary>
        public bool IsMouseOverUI()
        {
            RectTransform rect = null;
            if (Instance.IsOverGameObject<RectTransform>(ref rect))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Slides the camera back only when the menu is fully open (bonusHeight equal to
        /// menuHeight), hides the parent of the first Characters button, then closes the layouts.
        /// </summary>
        public void HideMenu()
        {
            if (this.bonusHeight == this.menuHeight)
            {
                StartCoroutine(MoveCamera(false));
            }

            this.MenuIsActive = false;
            for (int i = 0; i < menuButtons.Length; i++)
            {
                if (menuButtons[i].buttonType == MenuButton.ButtonType.Characters)
                {
                    menuButtons[i].transform.parent.gameObject.SetActive(false);
                    break;
                }
            }
            this.HideLayouts();
        }
       
        /// <summary>
        /// Only brings back the Characters button group; no layout is opened.
        /// </summary>
        public void ShowMenu()
        {
            this.MenuIsActive = true;
            for (int i = 0; i < menuButtons.Length; i++)
            {
                if (menuButtons[i].buttonType == MenuButton.ButtonType.Characters)
                {
                    menuButtons[i].transform.parent.gameObject.SetActive(true);
                    break;
                }
            }
        }

        /// <summary>
        /// Presses are ignored while the camera slide or any layout animation runs, so no slide
        /// starts from a position that is still moving.
        /// </summary>
        bool CanPressButton()
        {
            if (CameraMoving == true) return false;

            for (int i = 0; i < childLayout.Length; i++)
            {
                if (childLayout[i].IsMoving == true) return false;
            }

            return true;
        }

        /// <summary>
        /// Reloads the scene PressedHome left and clears it, so a second call returns false.
        /// </summary>
        public bool Restore()
        {
            if (saved != Scene.Type.MainMenu)
            {
                ScreenManager.Instance.GoToScene(saved, 0.5f);
                saved = Scene.Type.MainMenu;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes the open layout before hiding it so the coroutine can wait for that layout's
        /// slide-out. Only then does it record the current scene and load the main menu.
        /// </summary>
        IEnumerator WaitForLayoutClose()
        {
            MenuLayout layout = getActiveLayout();
            HideLayouts();
            if (layout != null)
            {
                yield return new WaitWhile(() => layout.IsMoving);
            }
            saved = ScreenManager.Instance.SelectedScene;
            ScreenManager.Instance.GoToScene(Scene.Type.MainMenu, 0.5f);
        }

        public void PressedHome()
        {
            if (CanPressButton() == false) return;

            MenuLayout lay = this.getActiveLayout();
            StartCoroutine(WaitForLayoutClose());
        }

        /// <summary>
        /// Linear search; if several layouts share a type, the first one wins.
        /// </summary>
        public MenuLayout GetLayout(MenuLayout.LayoutType layoutType)
        {
            for (int i = 0; i < childLayout.Length; i++)
            {
                if (childLayout[i].layoutType == layoutType)
                {
                    return childLayout[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Does nothing when the layout is already in the requested state, so its animation is not
        /// restarted.
        /// </summary>
        public void SetLayoutVisibility(MenuLayout.LayoutType layoutType, bool MakeVisible)
        {
            MenuLayout lay = this.GetLayout(layoutType);
            if (lay != null)
            {
                if (MakeVisible == true)
                {
                    if (lay.IsVisible == false)
                    {
                        lay.Show();
                    }
                }
                else
                {
                    if (lay.IsVisible == true)
                    {
                        lay.Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Reads IsVisible, which changes at the start of Show or Hide, so this reports the target
        /// state even during an animation.
        /// </summary>
        public bool IsAnyLayoutVisible()
        {
            for (int i = 0; i < childLayout.Length; i++)
            {
                if (childLayout[i].IsVisible)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Toggles the target layout and hides every other visible one. Example: with Clothes open,
        /// pressing Characters shows Characters and hides Clothes; any-visible stays true, so the
        /// camera does not move. Pressing Characters again hides it, any-visible turns false, and
        /// the camera slides back.
        /// </summary>
        public void SwapToLayout(MenuLayout.LayoutType to)
        {
            if (CanPressButton() == false) return;

            bool oldStatus = IsAnyLayoutVisible();
            MenuLayout newLay = this.GetLayout(to);
            SetLayoutVisibility(to, !newLay.IsVisible);
            for (int i = 0; i < childLayout.Length; i++)
            {
                if (childLayout[i].layoutType != to)
                {
                    if (childLayout[i].IsVisible == true)
                    {
                        childLayout[i].Hide();
                    }
                }
            }

            bool newStatus = IsAnyLayoutVisible();
            if (oldStatus != newStatus)
            {
                if (LayoutsStatusChanged != null) LayoutsStatusChanged(newStatus);
                StatusChanged(newStatus);
            }
        }

        /// <summary>
        /// Changes at most one layout per press: an open layout is closed, and the target opens
        /// only when none was open. With Clothes open, pressing Characters only closes Clothes.
        /// </summary>
        public void SwapToLayout1(MenuLayout.LayoutType to)
        {
            if (CanPressButton() == false) return;

            bool oldStatus = IsAnyLayoutVisible();
            MenuLayout newLay = this.GetLayout(to);
            MenuLayout oldLay = this.getActiveLayout();
            if (newLay == oldLay)
            {
                newLay.Hide();
            }
            else if (oldLay == null)
            {
                newLay.Show();
            }
            else
            {
                oldLay.Hide();
            }

            bool newStatus = IsAnyLayoutVisible();
            if (oldStatus != newStatus)
            {
                if (LayoutsStatusChanged != null) LayoutsStatusChanged(newStatus);
                StatusChanged(newStatus);
            }
        }

        /// <summary>
        /// Returns the first layout with IsVisible set, or null.
        /// </summary>
        public MenuLayout getActiveLayout()
        {
            for (int i = 0; i < childLayout.Length; i++)
            {
                if (childLayout[i].IsVisible)
                {
                    return childLayout[i];
                }
            }
            return null;
        }

        public void PressedCharacters()
        {
            SwapToLayout(MenuLayout.LayoutType.CharactersLayout);
        }

        public void PressedClothes()
        {
            SwapToLayout(MenuLayout.LayoutType.ClothesLayout);
        }

        public void PressedGames()
        {
            SwapToLayout(MenuLayout.LayoutType.GamesLayout);
        }

        /// <summary>
        /// Queries the buttons again so that buttons added after Awake are included; disableClick
        /// is the inverse of state.
        /// </summary>
        public void SetButtonsState(bool state)
        {
            MenuButton[] menuButtons = gameObject.GetComponentsInChildren<MenuButton>();
            foreach (MenuButton item in menuButtons)
            {
                item.disableClick = !state;
            }
        }
    }
}
