/*
 * Registers the products with the IAP manager and records its callback results. Init subscribes to
 * each event before starting initialization. Purchase callbacks enqueue product ids into three
 * queues, and restore callbacks raise two flags; PurchaseLauncher later reads and clears both.
 * Product state queries look up the live product list from the manager.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Purchasing
{
    using DRARITEC.MVC;
    using DRARITEC.Purchasing;

    public class Purchases : IPurchasesInitializer, IPurchaseInfoProvider
    {
        public const string ProductIdFullVersion = "com.fenbemex.cafe.fullversion";

        private const string AppId = "47";

        /// <summary>
        /// Queues let several results of one kind pile up until the next poll.
        /// </summary>
        private readonly Queue<string> _productIdsSucceeded;
        private readonly Queue<string> _productIdsCancelled;
        private readonly Queue<string> _productIdsFailed;

        public Purchases()
        {
            _productIdsSucceeded    = new Queue<string>();
            _productIdsCancelled    = new Queue<string>();
            _productIdsFailed       = new Queue<string>();
        }

        private IIAPManager IapManager => IAPManager.Instance;

        /// <summary>
        /// False when the product is missing from the manager's list; that case also logs an error.
        /// </summary>
        public bool IsFullVersionPurchased => IsProductPurchased( ProductIdFullVersion );
        public string FullVersionPrice => GetProduct( ProductIdFullVersion ).LocalizedPrice;
        public Queue<string> ProductIdsSucceeded => _productIdsSucceeded;
        public Queue<string> ProductIdsCancelled => _productIdsCancelled;
        public Queue<string> ProductIdsFailed => _productIdsFailed;
        /// <summary>
        /// Only the callbacks here set these to true, and the reader clears them after handling.
        /// </summary>
        public bool RestoreSucceeded { get; set; }
        public bool RestoreFailed { get; set; }

        /// <summary>
        /// Handlers are attached before Init is called, so they are in place for any result raised
        /// during initialization.
        /// </summary>
        public void Init()
        {
            IapManager.InitSucceeded        += OnInitSucceeded;
            IapManager.PurchaseSucceeded    += OnPurchaseSucceeded;
            IapManager.PurchaseCancelled    += OnPurchaseCancelled;
            IapManager.PurchaseFailed       += OnPurchaseFailed;
            IapManager.RestoreSucceeded     += OnRestoreSucceeded;
            IapManager.RestoreFailed        += OnRestoreFailed;
            // Restored products get an empty handler; ownership is read through IsPurchased on the
            // product instead.
            IapManager.PurchaseRestored     += product => { };

            IapManager.Init( AppId, GetProductInfos() );
        }

        private bool IsProductPurchased( string id )
        {
            var product = GetProduct( id );

            if( product == null )
            {
                Debug.LogErrorFormat( "Can't find product with id {0}", id );
            }

            return product != null && product.IsPurchased;
        }

        private IProduct GetProduct( string id )
        {
            return IapManager.GetProducts().FirstOrDefault( p => p.Id == id );
        }

        /// <summary>
        /// Registers only the full version, as a non-consumable, so it stays purchased once bought.
        /// </summary>
        private ProductInfo[] GetProductInfos()
        {
            return new[]
            {
                new ProductInfo( ProductIdFullVersion, ProductType.NonConsumable)
            };
        }

        private void OnInitSucceeded()
        {
         
        }

        private void OnPurchaseSucceeded( IProduct product )
        {
            ProductIdsSucceeded.Enqueue( product.Id );
        }

        private void OnPurchaseCancelled( IProduct product )
        {
            ProductIdsCancelled.Enqueue( product.Id );
        }

        private void OnPurchaseFailed( IProduct product )
        {
            ProductIdsFailed.Enqueue( product.Id );
        }

        private void OnRestoreSucceeded()
        {
            RestoreSucceeded = true;
        }

        private void OnRestoreFailed()
        {
            RestoreFailed = true;
        }

    }
}
