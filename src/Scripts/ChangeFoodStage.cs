/*
 * Steps an object through visual stages, showing one child sprite per stage, and destroys the
 * object after the last stage.
 */
using UnityEngine;

namespace Zalmera
{
    public class ChangeFoodStage : MonoBehaviour
    {
        public enum foodType
        {
            OrangeCereal = 0,
            BlueCereal = 1,
            CornCereal = 2
        };
        [HideInInspector]
        public int currentStage = 0;
        PickController pc;
        public foodType food;

        public void ChangeStage()
        {
            currentStage++;
            foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>())
            {
                sr.enabled = false;
            }
            // Every child renderer is hidden first, then only child currentStage is shown. With
            // three children, the first and second calls show children 1 and 2, and the third call
            // destroys the object.
            if (currentStage < transform.childCount)
                transform.GetChild(currentStage).GetComponent<SpriteRenderer>().enabled = true;
            else if (currentStage == transform.childCount)
                Destroy(gameObject);
        }



    }
}
