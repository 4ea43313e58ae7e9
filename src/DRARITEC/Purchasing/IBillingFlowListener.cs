/*
 * Billing flow callbacks: failure, cancellation and setup notices carry no data, consume
 * completion carries a token, and purchase updates carry a typed Purchase list.
 */
using System.Collections.Generic;

namespace DRARITEC.Purchasing
{
    public interface IBillingFlowListener
    {
        void OnServiceUnavailable();

        void OnUserCanceledPurchase();

        void OnPurchaseFailed();
    
        void OnConsumeFailed();
    
        void OnBillingClientSetupFinished();

        void OnUserCanceledConsume();
        
        void OnConsumeFinished(string token);

        void OnPurchasesUpdated(List<Purchase> purchases);
    }
}
