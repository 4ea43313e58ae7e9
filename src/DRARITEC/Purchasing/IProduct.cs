/*
 * Read-only product view: identity and availability flags, localized display strings, a numeric
 * price with its currency, the purchase token, and a ProductType kind.
 */
using DRARITEC.Purchasing;

namespace DRARITEC.Purchasing
{
    /// <summary>
    /// Interface for providing information about purchasable product.
    /// </summary>
    public interface IProduct
    {
        string Id { get; }
        bool CanBePurchased { get; }
        bool IsPurchased { get; }

        string LocalizedTitle { get; }
        string LocalizedDescription { get; }
        string LocalizedPrice { get; }
        string Currency { get; }
        float Price { get; }
        string PurchaseToken { get; }
        ProductType ProductType { get; }
    }
}
