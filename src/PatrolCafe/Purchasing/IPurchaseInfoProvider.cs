/*
 * Whether the full version is bought, and its price as a string.
 */
namespace PatrolCafe.Purchasing
{
    public interface IPurchaseInfoProvider
    {
        bool IsFullVersionPurchased { get; }
        string FullVersionPrice { get; }
    }
}
