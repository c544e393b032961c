using UnityEngine;

namespace Zalmera
{
    public class GrowingPlant : MonoBehaviour
    {

        public Sprite[] stages;
        public Sprite dead;

        public bool allGrown { get; set; }

        private SpriteRenderer sr;
        private int stage;
        private float watered;

        private void Start()
        {
            sr = GetComponentInChildren<SpriteRenderer>();
        }

        //each second under the watering can brings the next stage
        public void Grow()
        {
            watered += Time.deltaTime;
            if (watered < 1f)
            {
                return;
            }
            watered = 0;
            sr.sprite = stages[stage];
            stage++;

            if (stage == stages.Length)
            {
                allGrown = true;
                Invoke("Dying", 60f);
            }
        }

        //a grown plant withers unless it is watered again
        public void DyingReset()
        {
            CancelInvoke("Dying");
            sr.sprite = stages[stages.Length - 1];
            Invoke("Dying", 60f);
        }

        private void Dying()
        {
            sr.sprite = dead;
        }
    }
}
