/*
 * Controls a gift bar that slides in and out and shows up to seven heart slots. Show, Hide and
 * Pressed start Move, which flips visibility and slides the bar by Distance. Every slide schedules
 * an automatic Hide five seconds later. Pressing the bar with seven or more hearts generates
 * bubbles and resets the box animation that Animate plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Zalmera
{

    public class Giftbar : MonoBehaviour
    {

        public static Giftbar Instance;
        RectTransform rect;
        public Image img;
        public Sprite[] Animations;
        public float SwapTime = 0.1f;
        public BubbleManager bubbles;
        public bool IsAnimating;

        bool Visible;
        public float Distance;
        bool IsMoving;

        public Transform heartsTransform;


        IEnumerator Animation()
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Win Gift Effect");
            IsAnimating = true;
            GetComponent<Animator>().Play("GiftBarBoxAnimation");

            yield return null;
        }

        public void Animate()
        {
            // IsAnimating stays set until Pressed clears it, so the box animation starts once per
            // filled bar.
            if (IsAnimating) { return; }
            StartCoroutine(Animation());
        }



        IEnumerator Move()
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Button Press");
            IsMoving = true;
            // Direction depends on the state before the toggle: a visible bar moves by +Distance
            // and a hidden one by -Distance. With i rising by 2·deltaTime, the slide takes about
            // half a second.
            Vector2 target = rect.anchoredPosition + new Vector2(Visible ? Distance : -Distance, 0);
            Visible = !Visible;
            Vector2 pos = rect.anchoredPosition;
            float i = 0;
            while (i < 1f)
            {
                i += 2 * Time.deltaTime;
                rect.anchoredPosition = Vector2.Lerp(pos, target, i);
                yield return null;
            }
            IsMoving = false;
            // Hide does nothing while the bar is hidden, so this timer only takes effect after a
            // slide in.
            Invoke("Hide", 5f);
        }

        public void Hide()
        {
            if (IsMoving) { return; }
            if (Visible)
            {
                StartCoroutine(Move());
            }
        }

        public void Show()
        {
            if (IsMoving) { return; }
            if (!Visible)
            {
                StartCoroutine(Move());
            }
            else
            {
                // The bar is already open, so restart the five-second timer to keep it open while
                // more hearts arrive.
                CancelInvoke("Hide");
                Invoke("Hide", 5f);
            }
        }

        public void Pressed()
        {
            if (!IsMoving)
            {
                CancelInvoke("Hide");
                StartCoroutine(Move());
            }
            
            if (GameManager.Instance.HeartsCollected >= 7)
            {
                if (MenuCanvas.Instance.getActiveLayout() != null)
                {
                    MenuCanvas.Instance.SwapToLayout(MenuCanvas.Instance.getActiveLayout().layoutType);
                }
                bubbles.Generate();

                IsAnimating = false;
                GetComponent<Animator>().Play("GiftBarBoxDefaultAnimation");
            }
            else
            {
                Debug.Log(GameManager.Instance.HeartsCollected);
            }
        }

        /// <summary>
        /// Enables one slot per collected heart. With 3 hearts, i is 2 and children 0–2 are
        /// enabled; with 0 hearts, i is -1 and all seven are off. heartsTransform needs at least
        /// seven children.
        /// </summary>
        public void UpdateHearts()
        {
            int i = GameManager.Instance.HeartsCollected;
            i -= 1;
            if (i > 7)
            {
                i = 7;
            }
            for (int a = 0; a < 7; a++)
            {
                if (a <= i)
                {
                    heartsTransform.GetChild(a).GetComponent<Image>().enabled = true;
                }
                else
                {
                    heartsTransform.GetChild(a).GetComponent<Image>().enabled = false;
                }
            }
        }

        void SceneWasChanged(Scene.Type ty)
        {
            if (ty == Scene.Type.Celler)
            {
                gameObject.transform.localScale = Vector3.zero;
            }
            else
            {
                gameObject.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        void Awake()
        {
            Instance = this;
            Help.FillComponent<RectTransform>(gameObject, ref rect);
            EventsManager.Instance.OnLoadScene += SceneWasChanged;
        }

        IEnumerator Start()
        {
            UpdateHearts();
            yield return new WaitForSeconds(0.1f);
            bubbles.Begin();
        }
    }
}
