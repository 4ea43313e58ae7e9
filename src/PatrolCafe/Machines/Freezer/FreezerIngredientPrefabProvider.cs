/*
 * Asset holding ingredient view prefabs. GetPrefab returns the first prefab with the given id, or
 * null when none matches.
 */
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Machines.Freezer
{
    [CreateAssetMenu]
    public class FreezerIngredientPrefabProvider: ScriptableObject
    {
        [SerializeField] private FreezerIngredientView[] _prefabs;

        public FreezerIngredientView GetPrefab(Config.IngredientId id)
        {
            return _prefabs.FirstOrDefault(p => p.IngredientId == id);
        }
    }
}
