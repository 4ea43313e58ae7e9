/*
 * Creates a mixer ingredient model from an ingredient id.
 */
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Mixer
{
    public interface IMixerIngredientSpawner
    {
        IMixerIngredient Create(IngredientId ingredientId);
    }
}
