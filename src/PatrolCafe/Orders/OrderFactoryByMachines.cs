/*
 * Builds an order whose main dish must use a given set of machines, padded with one random dish
 * per other recipe type. Create validates the config and the machine list, then GetKitchenRecipes
 * picks the main recipe through GetAllRecipesOfMachines and the side dishes through
 * GetRecipesOfMachines, and wraps each as a kitchen recipe. Create then asks the time provider for
 * a cooking duration and hands recipes and duration to the order factory. Magic ingredients, when
 * given, go only to the main dish and also reduce how many side dishes are tried.
 */
using PatrolCafe.Config;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace PatrolCafe.Orders
{
    using Kitchen;
    using Machines;
    using DRARITEC.Generic.Extensions;

    /// <summary>
    /// Order Creator with given machine types and random recipes are curated from them.
    /// </summary>
    public class OrderFactoryByMachines : IFactory<List<MachineTypes>, List<IngredientAtKitchen>, IOrder>
    {
        private readonly OrderListRecipesFactoryFromKitchenRecipes _factory;
        private readonly ConfigRecipes _configRecipes;
        private readonly ConfigIngredients _configIngredients;
        private readonly IOrderTimeProvider _orderTimeProvider;
        private readonly KitchenRecipeFactory _kitchenRecipeFactory;
        private readonly IAvailableMachinesProvider _availableMachinesProvider;

        public OrderFactoryByMachines(OrderListRecipesFactoryFromKitchenRecipes factory,
            ConfigRecipes configRecipes,
            ConfigIngredients configIngredients,
            IOrderTimeProvider orderTimeProvider,
            KitchenRecipeFactory kitchenRecipeFactory,
            IAvailableMachinesProvider availableMachinesProvider)
        {
            _factory = factory;
            _configRecipes = configRecipes;
            _configIngredients = configIngredients;
            _orderTimeProvider = orderTimeProvider;
            _kitchenRecipeFactory = kitchenRecipeFactory;
            _availableMachinesProvider = availableMachinesProvider;
        }

        /// <summary>
        /// Returns null, after logging, when the recipe config is empty, when the machine list is
        /// empty or contains None, or when no recipe fits the machines, so callers must handle a
        /// null order.
        /// </summary>
        public IOrder Create(List<MachineTypes> machines, List<IngredientAtKitchen> magicIngredients)
        {
            if (!_configRecipes.Recipes.Any())
            {
                Debug.LogError("нет рецептов в конфиге рецептов");
                return null;
            }

            if (machines.IsEmpty() || machines.Contains(MachineTypes.None))
            {
                Debug.LogError("You are trying to create order with None specifyed machine recipe!");
                return null;
            }

            var recipes = GetKitchenRecipes(machines, magicIngredients);
            if (recipes == null)
                return null;
            var durationCooking = _orderTimeProvider.GetCookingDurationForRecipes(recipes) * recipes.Count;

            return _factory.Create(recipes, durationCooking);
        }

        /// <summary>
        /// The main recipe and the side dishes are both matched against the same widened machine
        /// set built below.
        /// </summary>
        private List<IKitchenRecipe> GetKitchenRecipes(List<MachineTypes> requiredMachines, List<IngredientAtKitchen> magicIngredients)
        {
            var isMagic = magicIngredients != null && magicIngredients.Count > 0;
            var availableMachines = _availableMachinesProvider.AvailableMachines.ToList();
            // Appends each required machine that is not already available, so a required machine
            // counts as usable even if the provider does not list it; e.g. available {A, B} with
            // required {C} gives {A, B, C}.
            availableMachines.AddRange(requiredMachines.Where(m => availableMachines.All(am => am != m)).ToList());

            var randomRecipe = GetAllRecipesOfMachines(availableMachines, requiredMachines).RandomElement();

            // A null pick means no recipe matched, and the whole order is abandoned.
            if (randomRecipe == null)
            {
                Debug.Log("Cannot find recipe with specifyed machines");
                return null;
            }

            var resultRecipies = new List<Recipe> { randomRecipe };

            // Without magic ingredients every recipe type is tried, and the loop below skips the
            // main recipe's own type. With them, the main recipe's type is dropped, the rest are
            // shuffled by Random.value and only RecipeTypes.Length - 2 are kept. With four types,
            // two of the remaining three are tried; with two or fewer types none are, so the order
            // holds the main dish alone.
            var recipeTypes = magicIngredients == null || magicIngredients.Count == 0 ?
                _configRecipes.RecipeTypes :
                _configRecipes.RecipeTypes.Where(rt => rt != randomRecipe.RecipeType).OrderBy(rt => Random.value).Take(_configRecipes.RecipeTypes.Length - 2);

            foreach (var rt in recipeTypes)
            {
                // Needed on the non-magic path, where the main recipe's type is still in the list.
                if (randomRecipe.RecipeType == rt)
                    continue;
                var recipes = _configRecipes.GetRecipesByRecipeType(rt);
                recipes = GetRecipesOfMachines(recipes, availableMachines);
                // A type with no recipe that fits the machines adds nothing, so the order can have
                // fewer dishes than there are types.
                if (!recipes.Any())
                    continue;
                var r = recipes.RandomElement();
                resultRecipies.Add(r);
            }

            var result = new List<IKitchenRecipe>();

            foreach (var r in resultRecipies)
            {
                // Only the main recipe receives the magic ingredients; every other dish is created
                // without them.
                if (r == randomRecipe && isMagic)
                {
                    result.Add(_kitchenRecipeFactory.Create(r, magicIngredients));
                }
                else
                {
                    result.Add(_kitchenRecipeFactory.Create(r));
                }
            }
            return result;
        }

        /// <summary>
        /// Yields each config recipe whose ingredients all cook on a machine in machines and that
        /// together use every entry of requiredMachines. recipeMachines collects each required
        /// machine at most once, so the count test passes only when all required machines are used,
        /// and a requiredMachines list with duplicates can never match. E.g. with required {Grill},
        /// a recipe of grill and oven ingredients passes if both machines are in machines, while a
        /// recipe of oven ingredients only fails the count.
        /// </summary>
        private IEnumerable<Recipe> GetAllRecipesOfMachines(IEnumerable<MachineTypes> machines, List<MachineTypes> requiredMachines)
        {
            foreach (var recipe in _configRecipes.Recipes)
            {
                var allIngredientsAllowed = true;
                var recipeMachines = new List<MachineTypes>();
                foreach (var ingredient in recipe.IngredientsOfRecipe)
                {
                    var ingredientMachine = _configIngredients.GetIngredientById(ingredient).MachineType;
                    if (requiredMachines.Contains(ingredientMachine) && recipeMachines.All(rm => rm != ingredientMachine))
                    {
                        recipeMachines.Add(ingredientMachine);
                    }

                    if (machines.Contains(ingredientMachine)) continue;
                    allIngredientsAllowed = false;
                    break;
                }

                if (allIngredientsAllowed && requiredMachines.Count == recipeMachines.Count)
                {
                    yield return recipe;
                }
            }
        }

        /// <summary>
        /// Lazily keeps the recipes whose every ingredient's machine is in machines; a recipe with
        /// no ingredients passes.
        /// </summary>
        private IEnumerable<Recipe> GetRecipesOfMachines(IEnumerable<Recipe> recipes, IEnumerable<MachineTypes> machines)
        {
            foreach (var recipe in recipes)
            {
                if (recipe.IngredientsOfRecipe.Any(ing => !machines.Contains(_configIngredients.GetIngredientById(ing).MachineType)))
                {
                    continue;
                }

                yield return recipe;
            }
        }
    }
}
