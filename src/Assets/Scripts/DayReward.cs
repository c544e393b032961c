/*
 * Runs a seven-day login reward popup. When a scene other than Celler loads, SceneChanged checks
 * today's day stamp and the claim counters saved in GameManager. If a reward is due, it disables
 * the menu buttons and runs BeginDay, which marks past and current days and animates the panel and
 * today's icon. The claim button calls GetDayReward, which runs GetDay once: GetDay saves the
 * advanced counters first, pays the day's reward (hearts, a gift in the Celler scene, or a
 * character unlock) and then shrinks the panel away.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

namespace Zalmera
{
    public class DayReward : MonoBehaviour
    {
        /// <summary>
        /// Index 0–6 of the offered day, copied from GameManager.CurrentDay in SceneChanged.
        /// DayImages and ThisDayImages are indexed by it, so they need seven entries; coverToHide,
        /// prizeToShow and Checked are only read at indexes 0–5.
        /// </summary>
        public int currentDay;
        public MenuLayout[] menuLayouts;
        public Sprite Day;
        public Sprite Today;
        public GameObject[] coverToHide;
        public GameObject[] prizeToShow;
        public GameObject[] Checked;
        public BubbleManager bubbles;
        public Image[] DayImages;
        public Image[] ThisDayImages;
        public GameObject particle;
        public GameObject Star;
        public GameObject Heart;
        public CharController chUnlock;

        /// <summary>
        /// Original sprite of the ThisDayImages slot that now shows Today, kept so the next
        /// SelectCurrentDay can put it back on the previous day's slot.
        /// </summary>
        Sprite replacedDaySprite;

        void Start()
        {
            EventsManager.Instance.OnLoadScene += SceneChanged;
            gameObject.transform.localScale = Vector3.zero;
        }

        /// <summary>
        /// Set by GetDayReward so repeated taps start GetDay only once; GetDay clears it after
        /// paying the reward.
        /// </summary>
        bool wasClicked;

        IEnumerator BeginDay()
        {
            SelectCurrentDay();

            yield return new WaitForSeconds(1);
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "daily bonus pop up window");
            // Each frame lerps from the current scale with a growing t, which eases the panel
            // toward full size. Lerp clamps t, so the frame where i passes 1 lands exactly on
            // Vector3.one.
            float i = 0f;
            while (i < 1f)
            {
                i += Time.deltaTime;
                gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, Vector3.one, i);
                yield return null;
            }

            i = 0;
            GameObject ob = Instantiate(particle, DayImages[currentDay].transform.position + new Vector3(0, 0, 0.1f), Quaternion.identity);
            ob.GetComponent<ParticleSystem>().Play();
            Destroy(ob, 3);
            // Moving the icon to the end of its sibling list draws it above the other day icons
            // while it grows to double size.
            DayImages[currentDay].transform.SetAsLastSibling();
            while (i < 1f)
            {
                i += Time.deltaTime;
                // Clamped so the spin stops at exactly 360 degrees, upright, instead of slightly
                // past it.
                if (i > 1)
                {
                    i = 1f;
                }
                DayImages[currentDay].transform.localScale = Vector3.Lerp(DayImages[currentDay].transform.localScale, Vector3.one * 2f, i);
                DayImages[currentDay].transform.localRotation = Quaternion.Euler(0, 0, i * 360);

                yield return null;
            }
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "daily bonus - select gift");
            yield return new WaitForSeconds(1.4f);
            i = 0;
            while (i < 1f)
            {
                i += Time.deltaTime;
                DayImages[currentDay].transform.localScale = Vector3.Lerp(DayImages[currentDay].transform.localScale, Vector3.one, i);
                yield return null;
            }
        }

        /// <summary>
        /// Reveals every slot up to currentDay. For currentDay 2, covers 0–2 are hidden, prizes 0–2
        /// are shown and only checkmarks 0 and 1 appear, because today is not yet claimed. Slot 6
        /// has no cover entry and keeps its own sprite instead of Day.
        /// </summary>
        void SelectCurrentDay()
        {
            for (int a = 0; a <= currentDay; a++)
            {
                if (a < 6)
                {
                    coverToHide[a].SetActive(false);
                    prizeToShow[a].SetActive(true);


                    if (a < currentDay)
                    {
                        Checked[a].SetActive(true);
                    }
                }
            }

            if (currentDay != 6) { DayImages[currentDay].sprite = Day; }

            // Puts back the sprite that Today replaced at the previous selection. On the first
            // call replacedDaySprite is null, so nothing is restored.
            if (replacedDaySprite != null && currentDay > 0)
            {
                ThisDayImages[currentDay - 1].sprite = replacedDaySprite;
            }

            replacedDaySprite = ThisDayImages[currentDay].sprite;
            ThisDayImages[currentDay].sprite = Today;
            
        }

        /// <summary>
        /// Flies one heart copy from pos to the gift bar's first child Button, shrinking it to
        /// nothing over about a second. Each call then adds exactly one to HeartsCollected and
        /// saves.
        /// </summary>
        IEnumerator HeartToBar(Vector3 pos)
        {
            yield return null;
            GameObject ob = Instantiate(Heart, DayImages[currentDay].transform.position, Quaternion.identity);
            ob.SetActive(true);

            Giftbar.Instance.Show();
            float i = 0;
            ob.GetComponent<PickController>().SetSortingOrderTo(1011, "S_PICK");
            Button btn = Giftbar.Instance.GetComponentInChildren<Button>();

            while (i < 1f)
            {
                i += Time.deltaTime;
                ob.transform.position = Vector3.Lerp(pos, btn.transform.position, i);
                ob.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, i);
                yield return null;
            }

            GameManager.Instance.HeartsCollected++;
            SaveManager.Instance.SaveGame();
            MenuCanvas.Instance.UpdateStarsAmmount();
            Giftbar.Instance.UpdateHearts();


            Destroy(ob.gameObject);
        }

        /// <summary>
        /// Claims the current day, advancing and saving the counters before any reward plays.
        /// CurrentDay goes up by one, LastDay gets today's stamp, and LastRecivied becomes
        /// currentDay+1, so claiming day 0 stores 1.
        /// </summary>
        IEnumerator GetDay()
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "daily bonus - collect button");
            GameManager.Instance.CurrentDay++;
            // Whole days since DateTime.MinValue act as a calendar-day stamp; SceneChanged
            // compares the same expression against it.
            GameManager.Instance.LastDay = (DateTime.Today - DateTime.MinValue).Days;
            GameManager.Instance.LastRecivied = currentDay+1;
            SaveManager.Instance.SaveGame();
            switch (currentDay)
            {
                case 0:
                    // Day 0 pays five hearts, and days 2 and 4 pay seven. Each HeartToBar is its
                    // own coroutine, launched 0.2 seconds apart, so the hearts fly at the same
                    // time and the sound below plays after the last launch, not the last landing.
                    for (int i = 0; i < 5; i++)
                    {
                        yield return new WaitForSeconds(0.2f);
                        StartCoroutine(HeartToBar(DayImages[0].transform.position));
                    }
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "collect all hearts");
                    yield return new WaitForSeconds(1);
                    
                    break;

                case 1:
                    // Gift days 1, 3 and 5 switch to the Celler scene, then 0.1 seconds later pass
                    // the day's icon transform to BubbleManager.GetOneGift.
                    ScreenManager.Instance.GoToScene(Scene.Type.Celler, 0.8f);
                    yield return new WaitForSeconds(0.1f);

                    bubbles.GetOneGift(DayImages[1].transform);
                    break;

                case 2:
                    for (int i = 0; i < 7; i++)
                    {
                        yield return new WaitForSeconds(0.2f);
                        StartCoroutine(HeartToBar(DayImages[2].transform.position));
                    }
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "collect all hearts");
                    yield return new WaitForSeconds(1);
                    break;

                case 3:
                    ScreenManager.Instance.GoToScene(Scene.Type.Celler, 0.8f);
                    yield return new WaitForSeconds(0.1f);
                    bubbles.GetOneGift(DayImages[3].transform);
                    break;

                case 4:
                    for (int i = 0; i < 7; i++)
                    {
                        yield return new WaitForSeconds(0.2f);
                        StartCoroutine(HeartToBar(DayImages[4].transform.position));
                    }
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, "collect all hearts");
                    yield return new WaitForSeconds(1);
                    break;

                case 5:
                    ScreenManager.Instance.GoToScene(Scene.Type.Celler, 0.8f);
                    yield return new WaitForSeconds(0.1f);
                    bubbles.GetOneGift(DayImages[5].transform);
                    break;

                case 6:
                    // Invoke finds the method by its name after 0.5 seconds, so renaming
                    // UnlockCharacter silently drops the day-6 reward.
                    Invoke("UnlockCharacter", 0.5f);
                    break;
            }

            wasClicked = false;
            foreach (MenuLayout ml in menuLayouts)
            {
                ml.Hide();
            }
            float i2 = 0f;
            while (i2 < 1f)
            {
                i2 += Time.deltaTime;
                gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, Vector3.zero, i2);
                yield return null;
            }
        }

        /// <summary>
        /// Entry point for the claim button. It re-enables the menu buttons that SceneChanged
        /// disabled when the popup opened.
        /// </summary>
        public void GetDayReward()
        {
            if (wasClicked == false)
            {
                StartCoroutine(GetDay());
                wasClicked = true;
                MenuCanvas.Instance.SetButtonsState(true);
            }
        }

        /// <summary>
        /// Day-6 reward: spawns BubbleManager's particle prefab and places it, the character and
        /// its visibility object at world point (85, 4, 0). It then unlocks the character's
        /// MenuLockItem and calls ResetVis.
        /// </summary>
        void UnlockCharacter()
        {
            GameObject ob = Instantiate<GameObject>(bubbles.Particles);
            ob.transform.position = new Vector3(85, 4, 0);
            chUnlock.transform.position = new Vector3(85, 4, 0);
            print(chUnlock.name);
            chUnlock.visibilityObject.transform.position = new Vector3(85, 4, 0);
            chUnlock.GetComponent<MenuLockItem>().SetLockState(false);
            chUnlock.ResetVis();
        }

        /// <summary>
        /// A reward is offered when today's stamp differs from LastDay and LastRecivied+1 differs
        /// from the day index. After claiming day 0 from CurrentDay 0, both values are 1, so on a
        /// later day 1+1≠1 and day 1 is offered. Past day 6 the panel stays collapsed.
        /// </summary>
        void SceneChanged(Scene.Type type)
        {
            if (type != Scene.Type.Celler)
            {
                currentDay = GameManager.Instance.CurrentDay;
                
                if ((DateTime.Today - DateTime.MinValue).Days != GameManager.Instance.LastDay)
                {
                    if (GameManager.Instance.LastRecivied + 1 != currentDay)
                    {
                        if (currentDay > 6)
                        {
                            gameObject.transform.localScale = Vector3.zero;
                            return;
                        }
                        MenuCanvas.Instance.SetButtonsState(false);

                        StartCoroutine(BeginDay());
                    }
                }
            }
        }
    }
}
