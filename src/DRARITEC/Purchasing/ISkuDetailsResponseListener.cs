using System.Collections.Generic;

namespace DRARITEC.Purchasing
{
    /// <summary>
    /// An empty sku list is reported as failure, so the success list is never empty.
    /// </summary>
    public interface ISkuDetailsResponseListener
    {
        /// <summary>
        /// Calls by BillingClient.QuerySkuDetailsAsync() method
        /// if it succeded and list of sku details is not empty.
        /// </summary>
        void OnSkuDetailsSuccessfullyLoaded(List<SkuDetails> skuDetailsList);

        /// <summary>
        /// Calls by BillingClient.QuerySkuDetailsAsync() method
        /// if it failed or returns empty list of sku details.
        /// </summary>
        void OnSkuDetailsRequestFailed();
    }
}
