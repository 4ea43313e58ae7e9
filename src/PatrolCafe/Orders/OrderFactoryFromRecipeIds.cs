/*
 * Declares a Zenject factory type that creates an order from recipe ids.
 */
using PatrolCafe.Config;
using System.Collections.Generic;
using Zenject;

namespace PatrolCafe.Orders
{
    public class OrderFactoryFromRecipeIds : Factory<List<RecipeId>, IOrder>
    { }
}
