/*
 * Runtime state of one recipe being cooked, held as a list of IngredientAtKitchen slots. An
 * ingredient counts as magic when its machine type is Machine7_Magic. Every derived property
 * re-scans the list on each read. IsChanged is raised by SetIngredientCooked and stays up until
 * the next LateUpdate. Reset clears the cooked flags but leaves IsChanged and CanBeEaten as they
 * are.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using PatrolCafe.Config;
using PatrolCafe.Kitchen;
using UnityEngine;

namespace PatrolCafe.Orders
{
    public class KitchenRecipe : IKitchenRecipe, IModel
    {
        private readonly Recipe _recipe;
        private readonly List<IngredientAtKitchen> _ingredientsAtKitchen;
        
        public KitchenRecipe(Recipe recipe, List<IngredientAtKitchen> ingredientAtKitchens)
        {
            _recipe = recipe;
            _ingredientsAtKitchen = ingredientAtKitchens;
        }

        public bool IsChanged { get; private set; }
        public Recipe Recipe => _recipe;
        /// <summary>
        /// All returns true for an empty list, so a recipe with no ingredients counts as cooked.
        /// </summary>
        public bool IsCooked => _ingredientsAtKitchen.All(i => i.IsCooked);
        public bool IsMagicRecipe => _ingredientsAtKitchen.FirstOrDefault(i => i.Ingredient.MachineType == MachineTypes.Machine7_Magic) != null;
        public bool CanBeEaten { get; private set; }

        public List<IngredientAtKitchen> NotCookedIngredients
        {
            get
            {
                var notCooked = _ingredientsAtKitchen.Where(i => !i.IsCooked).ToList();
                // Returns null instead of an empty list once everything is cooked, so callers must
                // check for null.
                return notCooked.Any() ? notCooked : null;
            }
        }

        public float MainRecipeCookedProgress
        {
            get
            {
                var mainRecipe = 
                    _ingredientsAtKitchen.Where(i => i.Ingredient.MachineType != MachineTypes.Machine7_Magic);
                // The fraction of non-magic ingredients cooked: 3 cooked out of 4 gives 0.75.
                return (float)mainRecipe.Count(i => i.IsCooked) / mainRecipe.Count();
            }
        }
        
        public IEnumerable<IngredientAtKitchen> MagicIngredients =>
            _ingredientsAtKitchen.Where(x => x.Ingredient.MachineType == MachineTypes.Machine7_Magic);

        public MachineTypes GetNextMachineType
        {
            get
            {
                var notCoocked = NotCookedIngredients;
                if (notCoocked == null || !notCoocked.Any())
                {
                    return MachineTypes.None;
                }

                // Non-magic ingredients come first, in list order. A magic machine is returned
                // only after every main ingredient is cooked.
                var notMagicIngredient = notCoocked.FirstOrDefault(i => i.Ingredient.MachineType != MachineTypes.Machine7_Magic);
                return notMagicIngredient != null ? notMagicIngredient.Ingredient.MachineType : notCoocked.First().Ingredient.MachineType;
            }
        }

        public void SetIngredientCooked(IngredientId ingredientId)
        {
            // Takes the first uncooked slot with this id, so a recipe that lists the id twice
            // needs two calls.
            var notCooked =
                _ingredientsAtKitchen.FirstOrDefault(i => !i.IsCooked && i.Ingredient.Id == ingredientId);
            if (notCooked == null)
            {
                // With no matching uncooked slot, the call logs an error and changes no state,
                // including IsChanged.
                Debug.LogErrorFormat("Can't set ingredient {0} as cooked in recipe {1}. There is no ingredient with id {0} in recipe {1}.", 
                    ingredientId, Recipe.Id);
                return;
            }
            notCooked.SetIsCooked();

            IsChanged = true;
        }

        public void SetCanBeEaten(bool canBeEaten)
        {
            CanBeEaten = canBeEaten;
        }
        
        public void Reset()
        {
            foreach (var ing in _ingredientsAtKitchen)
            {
                ing.Reset();
            }
        }

        public void Update()
        {
        }

        public void LateUpdate()
        {
            IsChanged = false;
        }
    }
}
