using UnityEngine;

namespace Zalmera
{
    public class HolesWithPlants : MonoBehaviour
    {

        public GameObject plant;
        public Sprite[] flowers;

        private void Start()
        {
            GameManager.Instance.holesForFlowers.Add(GetComponent<Container>());
        }

        public void setCorrectFlower(int seed)
        {
            plant.GetComponentInChildren<SpriteRenderer>(true).sprite = flowers[seed];
        }
    }
}
