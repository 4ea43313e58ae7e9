/*
 * Asset holding ingredient view prefabs; GetPrefab returns the first one whose serialized id
 * matches, or null when none does.
 */
using System.Linq;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    [CreateAssetMenu]
    public class DispenserIngredientPrefabProvider : ScriptableObject, IDispenserIngredientPrefabProvider
    {
        [SerializeField] private DispenserIngredientView[] _prefabs;

        public DispenserIngredientView GetPrefab(IngredientId id) => _prefabs.FirstOrDefault(p => p.IngredientId == id);
    }
}
