/*
 * Supplies the kitchen recipes of an order as an array.
 */
namespace PatrolCafe.Orders
{
    public interface IOrderRecipesProvider
    {
        IKitchenRecipe[] Recipes { get; }
    }
}
