/*
 * Runs a purchase panel for a locked menu item. TryToUnlock stores the item, fills in its picture
 * and price, and shows the panel. BuyThis hides the panel and starts the maturity check. The
 * check's callback then charges the purchase and unlocks the stored item. The panel is shown and
 * hidden by scaling it between one and zero, and locked carries the item from TryToUnlock through
 * to TestCompleted.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
    public class CharacterUnlocker : MonoBehaviour
    {
        public static CharacterUnlocker Instance;
        private UnityEngine.GameObject locked;
        public UnityEngine.UI.RawImage raw;
		public UnityEngine.UI.Text Price;
        private void Awake()
        {
            Instance=this;
            this.transform.localScale=Vector3.zero;
        }

        public void UnlockLastItem()
        {
            if (locked!=null)
                MenuLockItem.SetLockState(locked, false);
        }

        public void UnlockAllChars()
        {
            foreach (var item in GameManager.Instance.lockedItems)
            {
                // Only items that carry a CharController and are still locked get unlocked. Other
                // locked items are left as they are.
                if (item.GetComponent<CharController>() && item.IsLocked)
                    item.SetLockState(false);
            }
        }

        public void Close()
        {
            this.transform.localScale = Vector3.zero;
            this.locked = null;
        }

        public void BuyThis()
        {
            MaturityTest.Instance.TestCompleted = TestCompleted;
            MaturityTest.Instance.BeginTest();
            this.transform.localScale = Vector3.zero;
        }

        void TestCompleted(bool passed)
        {
            // The purchase runs only after a passed check. If Purchase returns false, the item
            // stays locked and nothing is saved. It reads locked, so TryToUnlock must have run
            // first and Close must not have run since.
            if (passed && InAppBilling.Purchase(locked.name))
            {
                GameManager.Instance.IAPCollected++;
                GameManager.Instance.BoughtItemsID.Add(locked.GetComponent<MenuLockItem>().id);
                UnlockLastItem();
                SaveManager.Instance.SaveGame();
            }
        }

        public void TryToUnlock(GameObject lo,Texture txt,float price)
        {
            this.transform.localScale = Vector3.one;
            raw.texture=txt;
            this.locked=lo;
			// A price of 1.99 shows as "1.99$".
			Price.text=price+"$";
        }
    }
}
