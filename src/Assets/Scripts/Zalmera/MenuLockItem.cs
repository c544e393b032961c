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

        void Start()
        {
            GameManager.Instance.lockedItems.Add(this);
        }

        public void SetLockState(bool state)
        {
            IsLocked = state;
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
