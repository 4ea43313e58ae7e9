/*
 * Counterpart of IBillingFlowListener with primitive arguments: OnServiceUnavailable gets an int
 * code, and OnPurchasesUpdated gets the purchase list as one JSON string instead of typed objects.
 */
namespace DRARITEC.Purchasing
{
    public interface IBillingFlowListenerUnityWrapper
    {
        void OnServiceUnavailable(int code);

        void OnUserCanceledPurchase();

        void OnPurchaseFailed();

        void OnConsumeFailed();

        void OnBillingClientSetupFinished();
        
        void OnUserCanceledConsume();

        void OnConsumeFinished(string token);

        void OnPurchasesUpdated(string purchaseListJsonString);
    }
}
