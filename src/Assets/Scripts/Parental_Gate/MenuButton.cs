/*
 * Handles menu button clicks through the UI EventSystem pointer interfaces, tracking hover and
 * press in public flags and dispatching each click by buttonType to MenuCanvas or GameManager.
 * Reset and GoHome buttons also listen for scene loads and swap visibility: Reset is shown only in
 * the Celler scene and GoHome everywhere else.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Zalmera
{
     [RequireComponent (typeof(RectTransform))]
    public class MenuButton : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
    {

        public bool PointerOverMenu;
        public bool PointerPressedMenu;

        public enum ButtonType : byte
        {
            Default, GoHome, Characters, Clothes, Reset, Games
        }

        public ButtonType buttonType;

        public bool disableClick;



        void Awake()
        {
            // Only these two types react to scene loads, so other buttons never subscribe.
            if(buttonType == ButtonType.Reset || buttonType == ButtonType.GoHome)
            EventsManager.Instance.OnLoadScene += SceneChanged;
        }

        void SceneChanged(Scene.Type typ)
        {
            // Unity's overloaded == treats a destroyed object as null, so an event that arrives
            // after destruction is ignored.
            if (gameObject == null) { return; }
            if (typ == Scene.Type.Celler)
            {
                if (buttonType == ButtonType.Reset)
                {
                    gameObject.SetActive(true);
                }
                if (buttonType == ButtonType.GoHome)
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                if(buttonType == ButtonType.Reset)
                {
                    gameObject.SetActive(false);
                }
                if (buttonType == ButtonType.GoHome)
                {
                    gameObject.SetActive(true);
                }
            }
        }




        public void OnPointerEnter(PointerEventData eventData)
        {
            PointerOverMenu = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            PointerOverMenu = false;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            PointerPressedMenu = true;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            PointerPressedMenu = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Clicks are dropped without sound while input is globally disabled or this button has
            // disableClick set.
            if (InputManager.Instance.Disable || disableClick) { return; }

            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Button Press");
            // Default plays the sound but triggers no action.
            switch (buttonType) {
                case ButtonType.Characters:
                    MenuCanvas.Instance.PressedCharacters();
                    break;
                case ButtonType.Clothes:
                    MenuCanvas.Instance.PressedClothes();
                    break;
                case ButtonType.GoHome:
                    MenuCanvas.Instance.PressedHome();
                        break;

                case ButtonType.Reset:
                    {
                        // The button hides itself before GameManager.Reset runs; it is shown again
                        // on the next Celler scene load.
                        gameObject.SetActive(false);
                        GameManager.Instance.Reset();
                    }
                    break;

                case ButtonType.Games:

                      MenuCanvas.Instance.PressedGames();

                    break;
            }

        }
    }


}
