/*
 * Drives a collectible heart: it registers with GameManager, hides itself, and is later popped
 * into view by ShowHeart. StarGo flies it into the gift bar, where it adds one collected heart and
 * saves. It then returns to its start position, inactive, ready to be shown again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Zalmera
{

    public class HeartItem : MonoBehaviour
    {

        public int ID;
        Vector3 StartPos;
        public bool Active
        {
            get
            {
                return gameObject.activeSelf;
            }
            set
            {
                gameObject.SetActive(value);
            }
        }

        // Use this for initialization
        void Start()
        {
            GameManager.Instance.AddHeart(this);
            // Recorded so GoBar can put the heart back after each flight.
            StartPos = transform.position;
            gameObject.SetActive(false);
        }

        void OnDestroy()
        {
        }

        void HandleShowHeartItem(int heartID)
        {
            if (heartID == ID)
            {
                ShowHeart();
            }
        }

        IEnumerator GoBar()
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "pick up heart");
            Giftbar.Instance.Show();
            float i = 0;
            transform.localScale = Vector3.one;
            Vector3 pos = gameObject.transform.position;
            GetComponent<PickController>().SetSortingOrderTo(9999, "S_PICK");
            Button btn = Giftbar.Instance.GetComponentInChildren<Button>();

            gameObject.SetActive(true);
            while (i < 1f)
            {
                i += Time.deltaTime;
                transform.position = Vector3.Lerp(pos, btn.transform.position, i);
                transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, i);
                yield return null;
            }

            GameManager.Instance.HeartsCollected++;
            SaveManager.Instance.SaveGame();
            MenuCanvas.Instance.UpdateStarsAmmount();
            Giftbar.Instance.UpdateHearts();
            // Reset and deactivated instead of destroyed, so the same object can be shown again.
            transform.position = StartPos;
            transform.localScale = Vector3.one;
            gameObject.SetActive(false);

            
        }

        IEnumerator Show()
        {
            transform.localScale = Vector3.zero;
            float i = 0;
            while(i < 1f)
            {
                // The pop-in scale takes about a quarter second.
                i += Time.deltaTime*4;
                transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one , i);
                yield return null;
            }
        }

        public void StarGo()
        {
            // No flight once seven hearts are held, which matches the gift bar's seven slots.
            if(GameManager.Instance.HeartsCollected >= 7) { return; }
            StartCoroutine(GoBar());
        }

        public void ShowHeart()
        {
            // Activated first because Unity cannot start a coroutine on an inactive GameObject.
            gameObject.SetActive(true);
            PickController pc = gameObject.GetComponent<PickController>();
            pc.onFreezeLayer = true;
            StartCoroutine(Show());
        }



        public void HideHeart()
        {
            gameObject.SetActive(false);
        }
    }
}
