/*
 * Creates a dispenser ingredient model for a given ingredient id.
 */
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public interface IDispenserIngredientSpawner
    {
        IDispenserIngredient Create(IngredientId ingredientId);
    }
}
