// Stand-in for the native Google Play billing manager behind IAPManager (no store here): products load unpaid, with their listing from the stand-in's Catalogue, a purchase does not go through (reported as failed); only a test's own MarkPurchased(id) records one as bought.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DRARITEC.Purchasing
{
    public class GooglePlayIAPManager : INativeIAPManager
    {
        private static GooglePlayIAPManager _current;

        /// <summary>
        /// Stand-in API: the store's listings (title, price) of the products it sells, settable by a test before Init.
        /// </summary>
        public static readonly List<SkuDetails> Catalogue = new List<SkuDetails>
        {
            new SkuDetails { ProductId = "com.fenbemex.cafe.fullversion", Type = SkuType.Inap, Title = "Full version", Description = string.Empty,
                             Price = "$2.99", PriceAmountMicros = 2990000, PriceCurrencyCode = "USD" }
        };

        private readonly List<GooglePlayProduct> _products = new List<GooglePlayProduct>();
        private readonly Dictionary<string, Purchase> _purchases = new Dictionary<string, Purchase>();

        private ITimeProvider _timeProvider;
        private IPurchaseListener _purchaseListener;
        private int _orderCount;

        public GooglePlayIAPManager()
        {
            _current = this;
        }

        /// <summary>
        /// The store behind IAPManager.Instance (created with it).
        /// </summary>
        public static GooglePlayIAPManager Current
        {
            get
            {
                if (IAPManager.Instance == null || _current == null)
                {
                    throw new InvalidOperationException("No native store was created");
                }

                return _current;
            }
        }

        public event Action ServiceUnavailable;

        /// <summary>
        /// Test hook, never called by the game: records a purchase of the product as if it had been
        /// paid in the store (e.g. a redeemed code). Once the store is initialized the product reads
        /// as purchased and the purchase listener hears PurchaseSucceeded, as Google Play reports
        /// purchases made outside the app; before that, Init picks the purchase up.
        /// </summary>
        public void MarkPurchased(string productId)
        {
            var product = Find(productId);
            var purchase = new Purchase
            {
                OrderId = string.Format("GPA.STANDIN-{0:D4}", ++_orderCount),
                PackageName = Application.identifier,
                ProductId = productId,
                PurchaseTime = new DateTimeOffset(DateTime.SpecifyKind(UtcNow(), DateTimeKind.Utc)).ToUnixTimeMilliseconds(),
                Token = string.Format("standin-token-{0}-{1}", productId, _orderCount),
                AutoRenewing = product != null && product.ProductType == ProductType.Subscription,
                Signature = string.Empty
            };

            _purchases[productId] = purchase;

            if (product == null)
            {
                return;
            }

            product.Purchase = purchase;
            _purchaseListener?.PurchaseSucceeded(product);
        }

        /// <summary>
        /// Lists every requested product, unpaid unless MarkPurchased recorded it, with its Catalogue
        /// listing; a product the catalogue does not list has its id as the title and no price.
        /// </summary>
        void INativeIAPManager.Init(ITimeProvider timeProvider, IInitializationListener initListener, IPurchaseListener purchaseListener, IEnumerable<ProductInfo> productInfos)
        {
            _timeProvider = timeProvider;
            _purchaseListener = purchaseListener;
            _products.Clear();

            foreach (var info in productInfos)
            {
                var skuDetails = Catalogue.FirstOrDefault(s => s.ProductId == info.Id) ?? new SkuDetails
                {
                    ProductId = info.Id,
                    Type = info.ProductType == ProductType.Subscription ? SkuType.Subscription : SkuType.Inap,
                    Title = info.Id,
                    Description = string.Empty,
                    Price = string.Empty,
                    PriceCurrencyCode = string.Empty
                };
                Purchase purchase;
                _purchases.TryGetValue(info.Id, out purchase);
                _products.Add(new GooglePlayProduct(info, skuDetails) { Purchase = purchase });
            }

            initListener.InitSucceeded();
        }

        IEnumerable<IProduct> INativeIAPManager.GetProducts()
        {
            return _products.Cast<IProduct>().ToList();
        }

        void INativeIAPManager.LaunchPurchase(IProduct product)
        {
            Debug.LogFormat("Store stand-in: no payment can be made for {0}", product.Id);
            _purchaseListener?.PurchaseFailed(product);
        }

        void INativeIAPManager.RestorePurchases(IRestoreListener listener)
        {
            foreach (var product in _products.Where(p => p.IsPurchased))
            {
                listener.PurchaseRestored(product);
            }

            listener.RestoreSucceeded();
        }

        IEnumerable<IProduct> INativeIAPManager.GetStartedPromoPurchases()
        {
            return Enumerable.Empty<IProduct>();
        }

        void INativeIAPManager.ContinuePromoPurchase(IProduct product)
        {
            ((INativeIAPManager)this).LaunchPurchase(product);
        }

        void INativeIAPManager.CancelPromoPurchase(IProduct product)
        {
        }

        /// <summary>
        /// Consumes a consumable (it can be bought again); other purchases stay owned.
        /// </summary>
        void INativeIAPManager.FinishPurchase(IProduct product)
        {
            var googlePlayProduct = Find(product.Id);

            if (googlePlayProduct != null && googlePlayProduct.ProductType == ProductType.Consumable)
            {
                googlePlayProduct.Purchase = null;
                _purchases.Remove(product.Id);
            }
        }

        private GooglePlayProduct Find(string productId)
        {
            return _products.FirstOrDefault(p => p.Id == productId);
        }

        private DateTime UtcNow()
        {
            return _timeProvider == null ? DateTime.UtcNow : _timeProvider.GetUtcNow();
        }
    }
}
