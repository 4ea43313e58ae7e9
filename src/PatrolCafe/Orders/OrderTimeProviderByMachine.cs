/*
 * Estimates an order's cooking time as a sum over every ingredient of every dish. Each ingredient
 * adds the configured cooking duration of the machine it uses, so repeated ingredients count each
 * time and an empty list gives 0. E.g. one dish with two ingredients on a machine worth 4 and one
 * on a machine worth 6 totals 14.
 */
using System.Collections.Generic;
using PatrolCafe.Config;

namespace PatrolCafe.Orders
{
    using Kitchen;

    public class OrderTimeProviderByMachine : IOrderTimeProvider
    {
        private readonly ConfigAwards _configAwards;
        private readonly ConfigIngredients _configIngredients;

        public OrderTimeProviderByMachine(ConfigAwards configAwards, ConfigIngredients configIngredients)
        {
            _configAwards = configAwards;
            _configIngredients = configIngredients;
        }

        public float GetCookingDurationForRecipes(IEnumerable<IKitchenRecipe> recipes)
        {
            var totalCookingTime = 0f;
            foreach (var recipe in recipes)
            {
                var ids = recipe.Recipe.IngredientsOfRecipe;
                foreach (var id in ids)
                {
                    var machineType = _configIngredients.GetIngredientById(id).MachineType;
                    totalCookingTime += _configAwards.GetMachineCookingDurationValue(machineType);
                }
            }

            return totalCookingTime;
        }
    }
}
