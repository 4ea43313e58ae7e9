/*
 * Maps an ingredient id to the mixer view prefab for that ingredient.
 */
using PatrolCafe.Config;
using PatrolCafe.Machines.Mixer;

namespace PatrolCafe.Machines.Mixer
{
    public interface IMixerIngredientPrefabProvider
    {
        MixerIngredientView GetPrefab(IngredientId id);
    }
}
