/*
 * String-based counterpart of ISkuDetailsResponseListener that receives the SKU details list as
 * JSON.
 */
namespace DRARITEC.Purchasing
{
    public interface ISkuDetailsResponseListenerUnityWrapper
    {
        void OnSkuDetailsSuccessfullyLoaded(string skuDetailsListInJson);

        void OnSkuDetailsRequestFailed();
    }
}
