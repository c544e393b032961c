using UnityEngine;
using System.Collections;

namespace Zalmera
{
    // A star won as a gift: it flies to the menu's star count and adds to it.
    public class StarItem : MonoBehaviour
    {
        IEnumerator GoBar()
        {
            float i = 0;
            Vector3 pos = transform.position;
            Vector3 target = MenuCanvas.Instance.StarsImage.transform.position;
            while (i < 1f)
            {
                i += Time.deltaTime;
                transform.position = Vector3.Lerp(pos, target, i);
                transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, i);
                yield return null;
            }

            GameManager.Instance.StarsColected++;
            SaveManager.Instance.SaveGame();
            MenuCanvas.Instance.UpdateStarsAmmount();
            Destroy(gameObject);
        }

        public void StarGo()
        {
            StartCoroutine(GoBar());
        }
    }
}
