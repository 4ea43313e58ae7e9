/*
 * Turns IBillingFlowListener callbacks into C# events, one per callback, so several handlers can
 * subscribe to billing results. Each callback raises its event only when at least one handler is
 * attached and otherwise does nothing. Arguments are passed through unchanged.
 */
using System;
using System.Collections.Generic;

namespace DRARITEC.Purchasing {
    public class BillingFlowSubscriber : IBillingFlowListener {
        public event Action ServiceUnavailable;
        public event Action UserCanceledPurchase;
        public event Action PurchaseFailed;
        public event Action ConsumeFailed;
        public event Action BillingClientSetupFinished;
        public event Action UserCanceledConsume;
        public event Action<string> ConsumeFinished;
        public event Action<IEnumerable<Purchase>> PurchasesUpdated;

        #region Implementation of IBillingFlowListener

        public void OnServiceUnavailable() {
            if (ServiceUnavailable != null) {
                ServiceUnavailable();
            }
        }

        public void OnUserCanceledPurchase() {
            if (UserCanceledPurchase != null) {
                UserCanceledPurchase();
            }
        }

        public void OnPurchaseFailed() {
            if (PurchaseFailed != null) {
                PurchaseFailed();
            }
        }

        public void OnConsumeFailed() {
            if (ConsumeFailed != null) {
                ConsumeFailed();
            }
        }

        public void OnBillingClientSetupFinished() {
            if (BillingClientSetupFinished != null) {
                BillingClientSetupFinished();
            }
        }

        public void OnUserCanceledConsume() {
            if (UserCanceledConsume != null) {
                UserCanceledConsume();
            }
        }

        /// <summary>
        /// The token is handed to the handlers exactly as it was received.
        /// </summary>
        public void OnConsumeFinished(string token) {
            if (ConsumeFinished != null) {
                ConsumeFinished(token);
            }
        }

        /// <summary>
        /// Handlers receive the caller's list instance itself, typed as
        /// IEnumerable&lt;Purchase&gt;, not a copy.
        /// </summary>
        public void OnPurchasesUpdated(List<Purchase> purchases) {
            if (PurchasesUpdated != null) {
                PurchasesUpdated(purchases);
            }
        }
        #endregion
    }
}
