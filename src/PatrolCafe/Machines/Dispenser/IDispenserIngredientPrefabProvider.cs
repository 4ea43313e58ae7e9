/*
 * Maps an ingredient id to the dispenser view prefab used to show it.
 */
using PatrolCafe.Config;

namespace PatrolCafe.Machines.Dispenser
{
    public interface IDispenserIngredientPrefabProvider
    {
        DispenserIngredientView GetPrefab(IngredientId id);
    }
}
