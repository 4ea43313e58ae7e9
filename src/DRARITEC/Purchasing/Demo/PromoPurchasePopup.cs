/*
 * Popup that shows one promo product's title and price and lets the user continue or cancel it
 * through IAPManager, hiding itself afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRARITEC.Purchasing.Demo {
    public class PromoPurchasePopup : MonoBehaviour {
        [SerializeField] private Text _promoPurchaseInfo;
        private IProduct _product;

        public void HandlePromoPurchase(IProduct product) {
            gameObject.SetActive(true);
            _product = product;
            _promoPurchaseInfo.text = string.Format(product.LocalizedTitle + "(" + product.LocalizedPrice + ")");
        }

        /// <summary>
        /// Uses the product stored by the last HandlePromoPurchase, so that call must come first;
        /// ClosePopup hides the popup without continuing or cancelling.
        /// </summary>
        public void ContinuePromoPurchase() {
            IAPManager.Instance.ContinuePromoPurchase(_product);
            gameObject.SetActive(false);
        }

        public void CancelPromoPurchase() {
            IAPManager.Instance.CancelPromoPurchase(_product);
            gameObject.SetActive(false);
        }

        public void ClosePopup() {
            gameObject.SetActive(false);
        }
    }
}
