/*
 * Unity demo screen that wires three buy buttons to an IAPManager singleton, one each for a
 * consumable, a non-consumable and a subscription product. Start maps product ids to buttons,
 * subscribes to the manager's events, calls Init with the three products and labels the buttons.
 * After a successful init, a purchase or a finished restore, the buttons are refreshed so that
 * bought items become non-interactable. Promo purchases are handed to a PromoPurchasePopup, and
 * OnDestroy removes every subscription Start made.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DRARITEC.Purchasing.Demo {
    public class DemoMain : MonoBehaviour {
        private const string ConsumableProductId = "com.example.demoapp.consumable";
        private const string NonConsumableProductId = "com.example.demoapp.fullversion";
        private const string SubscriptionProductId = "com.example.demoapp.subscriptionbase";

        [SerializeField] private Button _buyConsumable;
        [SerializeField] private Button _buyNonConsumable;
        [SerializeField] private Button _buySubscription;
        [SerializeField] private PromoPurchasePopup _promoPopup;

        private string appId = "<APP_ID>";

        /// <summary>
        /// Keyed by product id. Every id that GetProducts returns must be one of the three
        /// constants, otherwise the indexer throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, Button> _buttons = new Dictionary<string, Button>();

        private void Start() {
            // Hides the popup first so it stays hidden until a promo purchase arrives.
            _promoPopup.ClosePopup();
            _buttons.Add(ConsumableProductId, _buyConsumable);
            _buttons.Add(NonConsumableProductId, _buyNonConsumable);
            _buttons.Add(SubscriptionProductId, _buySubscription);

            _buyConsumable.onClick.AddListener(OnBuyConsumable);
            _buyNonConsumable.onClick.AddListener(OnBuyNonConsumable);
            _buySubscription.onClick.AddListener(OnBuySubscription);

            // Handlers are attached before Init is called, so any event raised during Init itself
            // already reaches this object.
            IAPManager.Instance.PromoPurchaseStarted += PromoPurchaseStarted;
            IAPManager.Instance.PurchaseSucceeded += PurchaseSucceeded;
            IAPManager.Instance.PurchaseCancelled += PurchaseCancelled;
            IAPManager.Instance.PurchaseFailed += PurchaseFailed;
            IAPManager.Instance.RestoreSucceeded += RestoreSucceeded;
            IAPManager.Instance.RestoreFailed += RestoreFailed;
            IAPManager.Instance.PurchaseRestored += PurchaseRestored;
            IAPManager.Instance.InitSucceeded += OnInitSucceeded;

            IAPManager.Instance.Init(appId, new[]
                                                    {
                                                            new ProductInfo(ConsumableProductId,
                                                                    ProductType.Consumable),
                                                            new ProductInfo(NonConsumableProductId,
                                                                    ProductType.NonConsumable),
                                                            new ProductInfo(SubscriptionProductId,
                                                                    ProductType.Subscription)
                                                    });

            // A purchased non-consumable or subscription becomes non-interactable, and this
            // disabled colour shows it in green; the consumable button keeps its default disabled
            // colour.
            var colorBlock = _buySubscription.colors;
            colorBlock.disabledColor = Color.green;
            _buySubscription.colors = colorBlock;

            colorBlock = _buyNonConsumable.colors;
            colorBlock.disabledColor = Color.green;
            _buyNonConsumable.colors = colorBlock;

            // Labels use raw ids here; localized titles and prices are written only in
            // OnInitSucceeded.
            var products = IAPManager.Instance.GetProducts();

            foreach (var product in products) {
                var button = _buttons[product.Id];

                button.GetComponentInChildren<Text>().text = product.Id;

                button.interactable = !product.IsPurchased;
            }
        }

        /// <summary>
        /// Each += made in Start is undone here, otherwise the manager's events would keep
        /// referencing this component and call its handlers after it is destroyed.
        /// </summary>
        private void OnDestroy() {
            IAPManager.Instance.PromoPurchaseStarted -= PromoPurchaseStarted;
            IAPManager.Instance.PurchaseSucceeded -= PurchaseSucceeded;
            IAPManager.Instance.PurchaseCancelled -= PurchaseCancelled;
            IAPManager.Instance.PurchaseFailed -= PurchaseFailed;
            IAPManager.Instance.RestoreSucceeded -= RestoreSucceeded;
            IAPManager.Instance.RestoreFailed -= RestoreFailed;
            IAPManager.Instance.PurchaseRestored -= PurchaseRestored;
            IAPManager.Instance.InitSucceeded -= OnInitSucceeded;

            _buyConsumable.onClick.RemoveListener(OnBuyConsumable);
            _buyNonConsumable.onClick.RemoveListener(OnBuyNonConsumable);
            _buySubscription.onClick.RemoveListener(OnBuySubscription);
        }

        /// <summary>
        /// Rewrites each label as "Buy {title} ({price})" from the localized fields and then
        /// refreshes interactability.
        /// </summary>
        private void OnInitSucceeded() {
            Debug.Log("IAP inited successfully");

            var products = IAPManager.Instance.GetProducts();

            foreach (var product in products) {
                var button = _buttons[product.Id];

                button.GetComponentInChildren<Text>().text = string.Format("Buy {0} ({1})", product.LocalizedTitle,
                        product.LocalizedPrice);
            }

            UpdateButtons();
        }

        /// <summary>
        /// interactable is the negation of IsPurchased, so a bought product's button is disabled
        /// and, for the two recoloured buttons, drawn green.
        /// </summary>
        private void UpdateButtons() {
            var products = IAPManager.Instance.GetProducts();

            foreach (var product in products) {
                var button = _buttons[product.Id];

                button.interactable = !product.IsPurchased;
            }
        }

        public void OnBuyConsumable() {
            StartPurchase(ConsumableProductId);
        }

        public void OnBuyNonConsumable() {
            StartPurchase(NonConsumableProductId);
        }

        public void OnBuySubscription() {
            StartPurchase(SubscriptionProductId);
        }

        public void OnRestorePurchases() {
            IAPManager.Instance.RestorePurchases();
        }

        /// <summary>
        /// Only the first started promo purchase is shown; when there is none, it just logs.
        /// </summary>
        public void CheckDelayedPromoPurchases() {
            var product = IAPManager.Instance.GetStartedPromoPurchases().FirstOrDefault();

            if (product != null) {
                _promoPopup.HandlePromoPurchase(product);
            } else {
                Debug.Log("No delayed promo purchases found");
            }
        }

        /// <summary>
        /// First throws InvalidOperationException if no product has this id.
        /// </summary>
        private void StartPurchase(string productId) {
            var product = IAPManager.Instance.GetProducts().First(p => p.Id == productId);

            IAPManager.Instance.LaunchPurchase(product);
        }

        private void PurchaseCancelled(IProduct product) {
            Debug.Log("Purchase cancelled: " + product);
        }

        private void PurchaseFailed(IProduct product) {
            Debug.Log("Purchase failed: " + product);
        }

        private void PromoPurchaseStarted(IProduct product) {
            Debug.Log("Promo purchase received: " + product);
            _promoPopup.HandlePromoPurchase(product);
        }

        /// <summary>
        /// Refreshes the buttons and then forces a canvas update so the new states are laid out at
        /// once rather than at the end of the frame.
        /// </summary>
        private void PurchaseSucceeded(IProduct product) {
            Debug.Log("Purchase succeeded: " + product);
            UpdateButtons();

            Canvas.ForceUpdateCanvases();
        }

        private void PurchaseRestored(IProduct product) {
            Debug.Log("Purchase restored: " + product);
        }

        /// <summary>
        /// Only a finished restore refreshes the buttons; single restored purchases and restore
        /// failures are just logged.
        /// </summary>
        private void RestoreSucceeded() {
            Debug.Log("Restore finished");
            UpdateButtons();
        }

        private void RestoreFailed() {
            Debug.Log("Restore failed");
        }
    }
}
