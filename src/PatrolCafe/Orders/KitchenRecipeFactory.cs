/*
 * Builds KitchenRecipe instances from recipe config, with one IngredientAtKitchen (count 1) per id
 * in IngredientsOfRecipe. The RecipeId overloads look the recipe up and then call the matching
 * Recipe overload. The overloads that take additional ingredients append them after the recipe's
 * own ingredients.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Orders
{
    public class KitchenRecipeFactory
    {
        private readonly ConfigRecipes _configRecipes;
        private readonly ConfigIngredients _configIngredients;
        
        public KitchenRecipeFactory(ConfigRecipes configRecipes, ConfigIngredients configIngredients)
        {
            _configRecipes = configRecipes;
            _configIngredients = configIngredients;
        }

        public IKitchenRecipe Create(RecipeId recipeId)
        {
            var recipe = _configRecipes.GetRecipeById(recipeId);
            return Create(recipe);
        }
        
        public IKitchenRecipe Create(Recipe recipe)
        {
            var ingredients = GetIngredientsOfRecipe(recipe);
            return new KitchenRecipe(recipe, ingredients);
        }
        
        public KitchenRecipe Create(RecipeId recipeId, IEnumerable<IngredientAtKitchen> additionalIngredients)
        {
            var recipe = _configRecipes.GetRecipeById(recipeId);
            return Create(recipe, additionalIngredients);
        }
        
        public KitchenRecipe Create(Recipe recipe, IEnumerable<IngredientAtKitchen> additionalIngredients)
        {
            var ingredientsOfRecipe = GetIngredientsOfRecipe(recipe);
            // The extra objects are added by reference after the recipe ingredients, so
            // GetNextMachineType reaches them last. Any cooked flag they already carry stays as it
            // is.
            ingredientsOfRecipe.AddRange(additionalIngredients);
            
            return new KitchenRecipe(recipe, ingredientsOfRecipe);
        }
        
        private List<IngredientAtKitchen> GetIngredientsOfRecipe(Recipe recipe)
        {
            // Each id in the recipe becomes its own slot, so an id listed twice gives two separate
            // slots.
            var ingredientsConfigs = recipe.IngredientsOfRecipe.Select(i => _configIngredients.GetIngredientById(i));
            return ingredientsConfigs.Select(i => new IngredientAtKitchen(i)).ToList();
        }
    }
}
