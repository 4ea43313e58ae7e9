/*
 * Product kinds are numbered from 1, so the default value 0 matches none of them.
 */
namespace DRARITEC.Purchasing
{
    public enum ProductType
    {
        Consumable = 1,
        NonConsumable = 2,
        Subscription = 3
    }
}
