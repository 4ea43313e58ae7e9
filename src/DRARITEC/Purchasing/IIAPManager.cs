using System;
#if InApps
using UnityEngine.Events;
using UnityEngine.Purchasing;
#endif
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DRARITEC.Purchasing
{
    public interface IIAPManager
    {
        event Action InitSucceeded;
        event Action<IProduct> PurchaseCancelled;
        event Action<IProduct> PurchaseFailed;
        event Action<IProduct> PurchaseSucceeded;
        event Action<IProduct> PromoPurchaseStarted;
        event Action ServiceUnavailable;

        bool Inited { get; }
        bool PurchaseInProgress { get; }
        bool RestoreInProgress { get; }

        void Init(string validationAppId, params ProductInfo[] productInfos);

        void Init(string validationAppId, ITimeProvider timeProvider, params ProductInfo[] productInfos);

        /// <summary>
        /// Returns all available products.
        /// </summary>
        IEnumerable<IProduct> GetProducts();

        /// <summary>
        /// Tries to purchase specified product.
        /// </summary>
        /// <param name="product">Product that will be bought. It must be returned by GetProducts() method</param>
        void LaunchPurchase(IProduct product);
        
        #region Restoring
        void RestorePurchases();

        event Action<IProduct> PurchaseRestored;
        event Action RestoreSucceeded;
        event Action RestoreFailed;
        #endregion

        #region Native methods
        /// <summary>
        /// Returns promo purchases that started, but not ended yet.
        /// 
        /// If it returns null or empty list then user hasn't started any promo purchase (subscription) yet or it's expired.
        /// Active (not finished) promo purchases should be handled accordingly to the project game design.
        /// 
        /// It shows the need for the ContinuePromoPurchase and CancelPromoPurchase methods.
        /// If user closes the game during deferred promo purchase when it is in active state and starts the game,
        /// the purchase will be handled by the Google play lib, but not the game.
        /// Client don't have any information about it unless he calls this method.
        /// </summary>
        IEnumerable<IProduct> GetStartedPromoPurchases();

        /// <summary>
        /// Continues starting purchase (subscription).
        /// In some cases starting purchase is provided as a subscription with free trial period.
        /// User could cancel it and try to start it again while trial period isn't finished yet.
        /// "ButtonContinue" will be shown in this situation.
        /// This button expects that current subscription status was activated earlier and it is hasn't finished yet.
        /// When this method is invoked LaunchPurchase() method will be called with the same params
        /// and all credentials will be checked the same way as for the first purchase attempt.
        /// </summary>
        void ContinuePromoPurchase(IProduct product);


        /// <summary>
        /// Cancels starting purchase (subscription).
        /// Some purchases could be handled by the external service
        /// and could stay in the deferred mode (it happens when the payment is delayed by the financial service type).
        /// In this case the service must be queried,
        /// and if it doesn't take any action for a long time period user could stuck while another purchase is invoked.
        /// This method give the ability to cancel user's subscription attempt locally,
        /// to give user a chance to start another independent subscription.
        /// Applicable for the Android only.
        /// </summary>
        void CancelPromoPurchase(IProduct product);
        #endregion
    }
}
