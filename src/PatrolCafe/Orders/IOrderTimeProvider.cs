/*
 * Computes one cooking duration for a whole set of recipes.
 */
using System.Collections.Generic;

namespace PatrolCafe.Orders
{
    public interface IOrderTimeProvider
    {
        float GetCookingDurationForRecipes(IEnumerable<IKitchenRecipe> recipes);
    }
}
