/*
 * Declares a Zenject factory type building an OrderListRecipes from kitchen recipes and a
 * duration.
 */
using System.Collections.Generic;
using Zenject;

namespace PatrolCafe.Orders
{
    public class OrderListRecipesFactoryFromKitchenRecipes : Factory<List<IKitchenRecipe>, float, OrderListRecipes>
    {
    }
}
