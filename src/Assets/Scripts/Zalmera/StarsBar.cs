using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
    // The star price on a locked menu item, shown in the colour of whether the stars are enough.
    public class StarsBar : MonoBehaviour
    {
        public Text price;
        public Color enough = Color.white;
        public Color notEnough = Color.red;
        MenuLockItem lockItem;

        void OnDestroy()
        {
            if (MenuCanvas.Instance != null)
                MenuCanvas.Instance.StarsAmmountChanged -= StarsChanged;
        }

        public void SetLock(MenuLockItem item)
        {
            lockItem = item;
            MenuCanvas.Instance.StarsAmmountChanged -= StarsChanged;
            MenuCanvas.Instance.StarsAmmountChanged += StarsChanged;
        }

        public void StarsChanged()
        {
            price.text = lockItem.Price.ToString();
            price.color = MenuLockItem.CheckIfCurrencyIsEnough(lockItem.currency, lockItem.Price, false) ? enough : notEnough;
        }
    }
}
