/*
 * Callers such as Init, LaunchPurchase and RestorePurchases check and set progress flags, then
 * hand the request to a single lazily created native manager, which here is always a
 * GooglePlayIAPManager. The native side answers through the explicit listener methods below,
 * possibly before its call returns. Those methods clear the flags and map native products through
 * Cache before any public event fires. Products, purchases and restores need a successful Init
 * first; until then purchases and restores fail at once through their events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DRARITEC.Purchasing
{
    /// <summary>
    /// The game's purchase service over the platform's native manager. Results arrive through the
    /// listener callbacks and are raised as events carrying the manager's own products (one
    /// CachedProduct per id), never the native ones.
    /// </summary>
    public class IAPManager : IIAPManager, IInitializationListener, IPurchaseListener, IRestoreListener
    {
        /// <summary>
        /// Backing field for Instance; the constructor is private, so every caller shares the one
        /// manager created on first access.
        /// </summary>
        private static IAPManager _instance;

        private readonly INativeIAPManager _nativeManager;
        private readonly List<CachedProduct> _products = new List<CachedProduct>();

        private string _validationAppId;
        /// <summary>
        /// Set by Init and cleared only by the native InitSucceeded or InitFailed callback, so a
        /// second Init is rejected until one of them arrives.
        /// </summary>
        private bool _initInProgress;

        public static IIAPManager Instance => _instance ?? (_instance = new IAPManager(CreateNativeManager()));

        private IAPManager(INativeIAPManager nativeManager)
        {
            _nativeManager = nativeManager;
            // Subscribed once in the constructor for the manager's whole lifetime;
            // OnServiceUnavailable relays the event unchanged.
            _nativeManager.ServiceUnavailable += OnServiceUnavailable;
        }

        public event Action InitSucceeded;
        public event Action<IProduct> PurchaseCancelled;
        public event Action<IProduct> PurchaseFailed;
        public event Action<IProduct> PurchaseSucceeded;
        public event Action<IProduct> PromoPurchaseStarted;
        public event Action ServiceUnavailable;
        public event Action<IProduct> PurchaseRestored;
        public event Action RestoreSucceeded;
        public event Action RestoreFailed;

        public bool Inited { get; private set; }
        public bool PurchaseInProgress { get; private set; }
        public bool RestoreInProgress { get; private set; }

        private static INativeIAPManager CreateNativeManager()
        {
            return new GooglePlayIAPManager();
        }

        public void Init(string validationAppId, params ProductInfo[] productInfos)
        {
            Init(validationAppId, new UtcTimeProvider(), productInfos);
        }

        /// <summary>
        /// Init while another init runs is ignored. The native manager may answer at once, so
        /// subscribe to the events before calling it.
        /// </summary>
        public void Init(string validationAppId, ITimeProvider timeProvider, params ProductInfo[] productInfos)
        {
            // A repeated Init while one is waiting leaves _validationAppId untouched; after
            // success a new Init passes this check and refreshes the cached products.
            if (_initInProgress)
            {
                Debug.LogWarning("IAP initialization is already in progress");
                return;
            }

            _validationAppId = validationAppId;
            _initInProgress = true;
            Debug.LogFormat("IAP init for app {0} with {1} products", _validationAppId, productInfos.Length);

            // This object is passed as both the initialization listener and the purchase listener;
            // a null timeProvider falls back to the system UTC clock.
            _nativeManager.Init(timeProvider ?? new UtcTimeProvider(), this, this, productInfos);
        }

        /// <summary>
        /// Empty until initialization succeeds.
        /// </summary>
        public IEnumerable<IProduct> GetProducts()
        {
            // ToList returns a snapshot, so products cached later do not appear in a list already
            // handed out.
            return _products.Cast<IProduct>().ToList();
        }

        /// <summary>
        /// A purchase that cannot start (not inited, another purchase running, unknown product) is
        /// reported as failed at once.
        /// </summary>
        public void LaunchPurchase(IProduct product)
        {
            var nativeProduct = GetNativeProductForPurchase(product);

            if (nativeProduct == null)
            {
                return;
            }

            // The flag is set before the native call because the native manager may answer
            // synchronously and its callback clears the flag; set afterwards, it would stay true.
            PurchaseInProgress = true;
            _nativeManager.LaunchPurchase(nativeProduct);
        }

        public void RestorePurchases()
        {
            // A second restore while one is running is dropped without any event; only
            // RestoreSucceeded or RestoreFailed from the native side ends the running one.
            if (RestoreInProgress)
            {
                return;
            }

            if (!Inited)
            {
                Debug.LogWarning("Can't restore purchases: IAP is not initialized");
                RestoreFailed?.Invoke();
                return;
            }

            RestoreInProgress = true;
            _nativeManager.RestorePurchases(this);
        }

        public IEnumerable<IProduct> GetStartedPromoPurchases()
        {
            if (!Inited)
            {
                return Enumerable.Empty<IProduct>();
            }

            // Going through Cache gives promo products the same instances that GetProducts
            // returns, and adds any ids not seen at init.
            return _nativeManager.GetStartedPromoPurchases().Select(Cache).Cast<IProduct>().ToList();
        }

        public void ContinuePromoPurchase(IProduct product)
        {
            var nativeProduct = GetNativeProductForPurchase(product);

            if (nativeProduct == null)
            {
                return;
            }

            PurchaseInProgress = true;
            _nativeManager.ContinuePromoPurchase(nativeProduct);
        }

        public void CancelPromoPurchase(IProduct product)
        {
            // Unlike purchases, cancelling checks neither Inited nor PurchaseInProgress, and a
            // null or unknown product is ignored without logging or events.
            var cached = product == null ? null : Find(product.Id);

            if (cached != null)
            {
                _nativeManager.CancelPromoPurchase(cached.NativeProduct);
            }
        }

        private IProduct GetNativeProductForPurchase(IProduct product)
        {
            if (product == null)
            {
                Debug.LogError("Can't purchase a null product");
                return null;
            }

            // Checks run in order (not inited, then a purchase running, then an unknown id) and
            // only the first problem is reported; for an unknown product before init the message
            // says not initialized, and PurchaseFailed gets the caller's own product because no
            // cached one exists.
            var cached = Find(product.Id);
            string error = null;

            if (!Inited)
            {
                error = "IAP is not initialized";
            }
            else if (PurchaseInProgress)
            {
                error = "another purchase is in progress";
            }
            else if (cached == null)
            {
                error = "the product is unknown";
            }

            if (error == null)
            {
                // No error means the lookup found a product, so cached is not null here.
                return cached.NativeProduct;
            }

            Debug.LogWarningFormat("Can't purchase {0}: {1}", product.Id, error);
            PurchaseFailed?.Invoke(cached ?? product);
            return null;
        }

        private CachedProduct Find(string id)
        {
            // Ids are compared with ordinal string equality; Cache keeps ids unique, so there is
            // at most one match.
            return _products.FirstOrDefault(p => p.Id == id);
        }

        /// <summary>
        /// The cached product of the native product's id, now reading through to that native product.
        /// </summary>
        private CachedProduct Cache(IProduct nativeProduct)
        {
            // An existing entry is kept and retargeted rather than replaced, so handlers already
            // holding that CachedProduct see the new native data.
            var cached = Find(nativeProduct.Id);

            if (cached == null)
            {
                cached = new CachedProduct(nativeProduct);
                _products.Add(cached);
            }
            else
            {
                cached.NativeProduct = nativeProduct;
            }

            return cached;
        }

        private void OnServiceUnavailable()
        {
            ServiceUnavailable?.Invoke();
        }

        #region Native listeners

        void IInitializationListener.InitSucceeded()
        {
            _initInProgress = false;

            // Products already cached stay even when the new native list lacks them; Inited and
            // the event come only after caching, so handlers see the full list.
            foreach (var nativeProduct in _nativeManager.GetProducts())
            {
                Cache(nativeProduct);
            }

            Inited = true;
            InitSucceeded?.Invoke();
        }

        void IInitializationListener.InitFailed()
        {
            // No public event is raised for a failed init, and Inited keeps whatever value it had.
            _initInProgress = false;
            Debug.LogWarning("IAP initialization failed");
        }

        /// <summary>
        /// The game grants the product in its handlers; the purchase is finished afterwards
        /// (a consumable is consumed then, so it can be bought again).
        /// </summary>
        void IPurchaseListener.PurchaseSucceeded(IProduct product)
        {
            PurchaseInProgress = false;
            PurchaseSucceeded?.Invoke(Cache(product));
            _nativeManager.FinishPurchase(product);
        }

        void IPurchaseListener.PurchaseCancelled(IProduct product)
        {
            PurchaseInProgress = false;
            PurchaseCancelled?.Invoke(Cache(product));
        }

        void IPurchaseListener.PurchaseFailed(IProduct product)
        {
            PurchaseInProgress = false;
            PurchaseFailed?.Invoke(Cache(product));
        }

        void IPurchaseListener.PromoPurchaseStarted(IProduct product)
        {
            // A started promo purchase ends the running purchase; ContinuePromoPurchase sets the
            // flag again when it proceeds.
            PurchaseInProgress = false;
            PromoPurchaseStarted?.Invoke(Cache(product));
        }

        void IRestoreListener.PurchaseRestored(IProduct product)
        {
            // Each restored product is raised as it arrives; RestoreInProgress stays set until the
            // native side reports success or failure.
            PurchaseRestored?.Invoke(Cache(product));
        }

        void IRestoreListener.RestoreSucceeded()
        {
            RestoreInProgress = false;
            RestoreSucceeded?.Invoke();
        }

        void IRestoreListener.RestoreFailed()
        {
            RestoreInProgress = false;
            RestoreFailed?.Invoke();
        }

        #endregion

        /// <summary>
        /// Default clock for the Init overload without a time provider and for a null provider.
        /// </summary>
        private class UtcTimeProvider : ITimeProvider
        {
            public DateTime GetUtcNow()
            {
                return DateTime.UtcNow;
            }
        }
    }
}
