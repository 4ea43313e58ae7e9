/*
 * Zenject factory that makes ingredient views by instantiating the prefab registered for the id
 * under the dispenser's root transform, so every spawned view shares one parent.
 */
using PatrolCafe.Config;
using UnityEngine;
using Zenject;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserIngredientViewFactoryFromPrefabs : IFactory<IngredientId, DispenserIngredientView>
    {
        private readonly IDispenserIngredientPrefabProvider _prefabProvider;
        private readonly IDispenserIngredientRoot _dispenserIngredientRoot;

        public DispenserIngredientViewFactoryFromPrefabs(
            IDispenserIngredientPrefabProvider prefabProvider,
            IDispenserIngredientRoot dispenserIngredientRoot)
        {
            _prefabProvider = prefabProvider;
            _dispenserIngredientRoot = dispenserIngredientRoot;
        }

        public DispenserIngredientView Create(IngredientId ingredientId)
        {
            return Object.Instantiate(_prefabProvider.GetPrefab(ingredientId), _dispenserIngredientRoot.Root);
        }
    }
}
