/*
 * Zenject factory types for freezer ingredient views. The empty FreezerIngredientViewFactory is
 * the injectable type keyed by IngredientId. FreezerIngredientViewFactoryFromPrefabs builds a view
 * by instantiating the prefab for that id.
 */
using PatrolCafe.Config;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

namespace PatrolCafe.Machines.Freezer
{
	public class FreezerIngredientViewFactory : Factory<IngredientId, FreezerIngredientView>
	{

	}

	public class FreezerIngredientViewFactoryFromPrefabs : IFactory<IngredientId, FreezerIngredientView>
	{
		private readonly FreezerIngredientPrefabProvider _prefabProvider;
		private readonly FreezerSpawnPointHolder _spawnPointHolder;

		public FreezerIngredientViewFactoryFromPrefabs( FreezerIngredientPrefabProvider prefabProvider, FreezerSpawnPointHolder freezerSpawnPointHolder )
		{
			_spawnPointHolder = freezerSpawnPointHolder;
			_prefabProvider = prefabProvider;
		}

		public FreezerIngredientView Create( IngredientId ingredientId )
		{
			// Each spawned view is parented to Root. Its position relative to Root comes from the
			// prefab, not from the spawn point.
			return Object.Instantiate( _prefabProvider.GetPrefab( ingredientId ), _spawnPointHolder.Root );
		}
	}
}
