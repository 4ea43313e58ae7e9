/*
 * Internal purchase contract that mirrors IIAPManager's operations but reports results through
 * listener objects. Init receives the listeners for initialization and purchase outcomes, while
 * each RestorePurchases call passes its own restore listener. Loss of service is still raised as
 * an event.
 */
using DRARITEC.Purchasing;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRARITEC.Purchasing
{
    interface INativeIAPManager
    {
        void Init(ITimeProvider timeProvider, IInitializationListener initListener, IPurchaseListener purchaseListener, IEnumerable<ProductInfo> productInfos);

        /// <summary>
        /// Retrieves info about loaded products. Needs to be called after initialization succeded.
        /// </summary>
        IEnumerable<IProduct> GetProducts();

        void LaunchPurchase(IProduct product);

        void RestorePurchases(IRestoreListener listener);
       
        IEnumerable<IProduct> GetStartedPromoPurchases();

        void ContinuePromoPurchase(IProduct product);

        void CancelPromoPurchase(IProduct product);

        /// <summary>
        /// Unlike IIAPManager, this contract exposes finishing a purchase as its own call.
        /// </summary>
        void FinishPurchase(IProduct product);

        event Action ServiceUnavailable;
    }
}
