using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance;

        public List<ButtonGoToScene> buttons = new List<ButtonGoToScene>();
        public List<CharController> allCharacters = new List<CharController>();
        public List<Container> allContainers = new List<Container>();
        public List<ObjectSpawner> allObjectSpawners = new List<ObjectSpawner>();
        public List<GiftPlace> Places = new List<GiftPlace>();
        public List<HeartItem> heartsList = new List<HeartItem>();
        public List<Container> holesForFlowers = new List<Container>();
        public List<MenuLockItem> lockedItems = new List<MenuLockItem>();

        public int HeartsCollected;
        public int StarsColected;
        public int IAPCollected;
        public int CurrentDay;
        public int LastDay;
        public int LastRecivied;
        public List<int> UnlockedItemsID = new List<int>();
        public List<int> BoughtItemsID = new List<int>();

        void Awake()
        {
            Instance = this;
        }

        public void AddHeart(HeartItem heart)
        {
            heartsList.Add(heart);
        }

        // The cellar's Reset button: the progress goes back to a new game; purchases stay.
        public void Reset()
        {
            HeartsCollected = 0;
            StarsColected = 0;
            CurrentDay = 0;
            LastDay = 0;
            LastRecivied = 0;
            UnlockedItemsID.Clear();
            foreach (HeartItem heart in heartsList)
            {
                heart.HideHeart();
            }
            SaveManager.Instance.SaveGame();
            MenuCanvas.Instance.UpdateStarsAmmount();
        }
    }
}
