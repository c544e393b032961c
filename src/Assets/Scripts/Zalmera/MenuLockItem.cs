using UnityEngine;

namespace Zalmera
{
    // Keeps a character or item locked until it is paid for: in stars, or with money.
    public class MenuLockItem : MonoBehaviour
    {
        public enum CurrencyType : byte
        {
            Stars, Iap
        }

        public bool IsLocked;
        public CurrencyType currency;
        public int Price;
        public float SecondaryPrice;
        public int id;

        void Start()
        {
            GameManager.Instance.lockedItems.Add(this);
            ApplySavedState();
        }

        // An unlock kept in the save (with stars, as a reward or with money) holds at the next start.
        public void ApplySavedState()
        {
            if (GameManager.Instance.UnlockedItemsID.Contains(id) || GameManager.Instance.BoughtItemsID.Contains(id))
                IsLocked = false;
        }

        public void SetLockState(bool state)
        {
            IsLocked = state;
            if (!state && !GameManager.Instance.UnlockedItemsID.Contains(id))
            {
                GameManager.Instance.UnlockedItemsID.Add(id);
                SaveManager.Instance.SaveGame();
            }
            EventsManager.Instance.TriggerItemLockStateChanged(gameObject);
        }

        public static void SetLockState(GameObject obj, bool state)
        {
            obj.GetComponent<MenuLockItem>().SetLockState(state);
        }

        // Whether the player has the price in this currency; spends it when asked to.
        public static bool CheckIfCurrencyIsEnough(CurrencyType currency, int price, bool spend)
        {
            if (currency != CurrencyType.Stars || GameManager.Instance.StarsColected < price)
                return false;
            if (spend)
            {
                GameManager.Instance.StarsColected -= price;
                SaveManager.Instance.SaveGame();
            }
            return true;
        }
    }
}
