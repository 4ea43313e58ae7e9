/*
 * Status of a cloth for purchase: locked, available or purchased; Locked is 0.
 */
namespace PatrolCafe.Ui
{
    public enum ClothStatus : int
    {
        Locked,
        PurchaseAvailable,
        Purchased
    }
}
