/*
 * ScriptableObject asset listing ingredient view prefabs; GetPrefab returns the first prefab whose
 * IngredientId matches, or null when none does.
 */
using System.Linq;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Mixer
{
    public class MixerIngredientPrefabProvider : ScriptableObject, IMixerIngredientPrefabProvider
    {
        [SerializeField]
        private MixerIngredientView[] _prefabs;

        public MixerIngredientView GetPrefab(IngredientId id)
        {
            return _prefabs.FirstOrDefault(p => p.IngredientId == id);
        }
    }
}
