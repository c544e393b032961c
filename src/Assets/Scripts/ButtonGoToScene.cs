/*
 * Registers the button with the game manager and then, on release or after a sustained hover,
 * fires OnButtonPress and asks the screen manager to switch to GoToScene at positionInPercent. A
 * release is ignored when the menu canvas handles it through Restore() or is already visible.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
    [RequireComponent(typeof(PickController))]
    public class ButtonGoToScene : MonoBehaviour
    {
        public Action OnButtonPress;
        public Scene.Type GoToScene;
        public float positionInPercent = 0.5f;


        private PickController pc;
        private float OverTimer = 0;
        private float lastOverTime;

        private void Start()
        {
            GameManager.Instance.buttons.Add(this);
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
        }

        private void HandleMouseUp()
        {
            // Restore() is evaluated first, so it runs on every release even when the menu ends up
            // blocking the press.
            if (MenuCanvas.Instance.Restore() || MenuCanvas.Instance.IsVisible) return;

            if (OnButtonPress != null)
                OnButtonPress();
            GoToNextScene();
        }

        public void GoToNextScene()
        {
            ScreenManager.Instance.GoToScene(GoToScene, positionInPercent);
        }

        /// <summary>
        /// Dwell trigger meant to be called once per frame while hovered; at 60 fps about 48 calls
        /// add up to 0.8 s, and any gap over 0.5 s between calls restarts the count.
        /// </summary>
        public void Over()
        {
            if (Time.time - this.lastOverTime > 0.5f)
            {
                this.OverTimer = 0;
            }
            this.lastOverTime = Time.time;

            this.OverTimer += Time.deltaTime;
            if (this.OverTimer >= 0.8f)
            {
                this.OverTimer = 0;
                this.HandleMouseUp();
            }
        }
    }

}
