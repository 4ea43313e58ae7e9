/*
 * Builds a random order from the machines that are currently available. Create checks that the
 * config has recipes, and GetRandomKitchenRecipes walks the recipe types in shuffled order, taking
 * one random recipe per type that GetAllPossiblesRecipeOfType finds cookable, until the dish cap
 * is reached. The dishes and the time provider's duration then go to the order factory. The cap is
 * 3 once the quest in QuestIdsWhenThreeDishesEnable is completed and 2 otherwise.
 */
using PatrolCafe.Config;
using PatrolCafe.DynamicTutorial;
using PatrolCafe.Machines;
using PatrolCafe.PlayerProgress;
using DRARITEC.Generic.Extensions;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace PatrolCafe.Orders
{
    using Kitchen;

    public class OrderListRecipesFactory : IFactory<IOrder>
    {
        private const int RecipesNumberBeforeTargetQuest = 2;
        private const int RecipesNumberAfterTargetQuest = 3;

        private readonly OrderListRecipesFactoryFromKitchenRecipes _factory;
        private readonly ConfigRecipes _configRecipes;
        private readonly ConfigIngredients _configIngredients;
        private readonly IAvailableMachinesProvider _availableMachinesProvider;
        private readonly IOrderTimeProvider _orderTimeProvider;
        private readonly KitchenRecipeFactory _kitchenRecipeFactory;
        private readonly int _maxCount;

        public OrderListRecipesFactory(OrderListRecipesFactoryFromKitchenRecipes factory,
            ConfigRecipes configRecipes,
            ConfigIngredients configIngredients,
            IAvailableMachinesProvider availableMachinesProvider,
            IOrderTimeProvider orderTimeProvider,
            KitchenRecipeFactory kitchenRecipeFactory,
            IQuestsProgress questsProgress)
        {
            _factory = factory;
            _configRecipes = configRecipes;
            _configIngredients = configIngredients;
            _availableMachinesProvider = availableMachinesProvider;
            _orderTimeProvider = orderTimeProvider;
            _kitchenRecipeFactory = kitchenRecipeFactory;
            // Read once here, so completing the quest later changes the cap only for factories
            // built afterwards.
            _maxCount = questsProgress.IsQuestCompleted(_configRecipes.QuestIdsWhenThreeDishesEnable)
                ? RecipesNumberAfterTargetQuest
                : RecipesNumberBeforeTargetQuest;
        }

        /// <summary>
        /// Returns null, after logging, only when the config has no recipes; otherwise an order is
        /// built even when no type has a cookable recipe, and its dish list is then empty.
        /// </summary>
        public IOrder Create()
        {
            if (!_configRecipes.Recipes.Any())
            {
                Debug.LogError("нет рецептов в конфиге рецептов");
                return null;
            }

            var recipes = GetRandomKitchenRecipes();
            var durationCooking = _orderTimeProvider.GetCookingDurationForRecipes(recipes);

            return _factory.Create(recipes, durationCooking);
        }

        private List<IKitchenRecipe> GetRandomKitchenRecipes()
        {
            var availableMachines = _availableMachinesProvider.AvailableMachines;
            var resultRecipies = new List<Recipe>();

            // Shuffling the types makes both the chosen types and their order random, and each
            // type gives at most one dish, so fewer cookable types than the cap give fewer dishes.
            // E.g. with cap 2 and types shuffled to a third type, Main, Dessert, where the third
            // type has nothing cookable, the order gets one Main and one Dessert.
            foreach (var type in _configRecipes.RecipeTypes.OrderBy(p => Random.value))
            {
                if (resultRecipies.Count == _maxCount)
                    break;
                var recipes = GetAllPossiblesRecipeOfType(type, availableMachines);
                if (!recipes.Any()) continue;
                resultRecipies.Add(recipes.RandomElement());
            }

            return resultRecipies.Select(r => _kitchenRecipeFactory.Create(r)).ToList();
        }

        /// <summary>
        /// Keeps recipes of the given type whose every ingredient cooks on an available machine; a
        /// recipe without ingredients always passes.
        /// </summary>
        private List<Recipe> GetAllPossiblesRecipeOfType(RecipeTypes recipeType, MachineTypes[] availableMachines)
        {
            var possibleRecipies = new List<Recipe>();
            foreach (var recipe in _configRecipes.Recipes)
            {
                var isPossibleRecipe = true;
                if (recipe.RecipeType != recipeType)
                    continue;
                foreach (var ingredient in recipe.IngredientsOfRecipe)
                {
                    var machineTypes = _configIngredients.GetIngredientById(ingredient).MachineType;
                    if (!availableMachines.Contains(machineTypes))
                    {
                        isPossibleRecipe = false;
                        break;
                    }
                }

                if (isPossibleRecipe) possibleRecipies.Add(recipe);
            }

            return possibleRecipies;
        }
    }
}
