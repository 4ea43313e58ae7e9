/*
 * Ingredient catalogue that is searched linearly, either by id or by machine type.
 */
using System.Collections.Generic;
using PatrolCafe.Kitchen;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigIngredients : ScriptableObject
    {
        public List<Ingredient> Ingredients;

        #region public

        public Ingredient GetIngredientById(IngredientId id)
        {
            // The first match wins, and an unknown id returns null.
            return Ingredients.FirstOrDefault(i => i.Id == id);
        }

        /// <summary>
        /// Lazy iterator: the filter runs each time the result is enumerated, so it reflects the
        /// list as it is at that moment.
        /// </summary>
        public IEnumerable<Ingredient> IngredientsOfMachine(MachineTypes machineType)
        {
            foreach (var ingredient in Ingredients)
            {
                if (ingredient.MachineType == machineType)
                {
                    yield return ingredient;
                }
            }
        }

        public IEnumerable<IngredientId> IngredientIdsOfMachine(MachineTypes machineTypes)
        {
            // Projects the same deferred filter to ids, so it is also evaluated on enumeration.
            return IngredientsOfMachine(machineTypes).Select(i => i.Id);
        }
        #endregion
    }
}
