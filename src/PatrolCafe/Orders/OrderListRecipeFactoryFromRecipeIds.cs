/*
 * Turns a list of recipe ids into an order. Each id becomes a kitchen recipe through
 * KitchenRecipeFactory, the time provider computes one cooking duration for the whole list, and
 * both go to the order factory. Ids keep their order and duplicate ids give separate dishes.
 */
using PatrolCafe.Config;
using System.Collections.Generic;
using System.Linq;
using Zenject;

namespace PatrolCafe.Orders
{
    public class OrderListRecipeFactoryFromRecipeIds : IFactory<List<RecipeId>, IOrder>
    {
        private readonly OrderListRecipesFactoryFromKitchenRecipes _orderFactory;
        private readonly IOrderTimeProvider _orderTimeProvider;
        private readonly KitchenRecipeFactory _kitchenRecipeFactory;

        public OrderListRecipeFactoryFromRecipeIds(OrderListRecipesFactoryFromKitchenRecipes orderFactory,
            IOrderTimeProvider orderTimeProvider,
            KitchenRecipeFactory kitchenRecipeFactory)
        {
            _orderFactory = orderFactory;
            _orderTimeProvider = orderTimeProvider;
            _kitchenRecipeFactory = kitchenRecipeFactory;
        }

        public IOrder Create(List<RecipeId> recipeIds)
        {
            var kitchenRecipes = recipeIds.Select(rid => _kitchenRecipeFactory.Create(rid)).ToList();
            // The duration is the provider's total for all dishes, passed on with no further
            // scaling.
            var durationCooking = _orderTimeProvider.GetCookingDurationForRecipes(kitchenRecipes);

            return _orderFactory.Create(kitchenRecipes, durationCooking);
        }
    }
}
