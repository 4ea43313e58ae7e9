/*
 * Zenject factory binding that turns an ingredient id into a view, plus an implementation that
 * looks up the prefab for that id and instantiates it parented under the ingredient root.
 */
using UnityEngine;

using PatrolCafe.Config;
using Zenject;

namespace PatrolCafe.Machines.Mixer {
	public class MixerIngredientViewFactory : Factory<IngredientId, MixerIngredientView>{		
	}
	
	public class MixerIngredientViewFactoryFromPrefabs : IFactory<IngredientId, MixerIngredientView> {
		readonly IMixerIngredientPrefabProvider _prefabProvider;
		readonly IMixerIngredientRoot _mixerIngredientRoot;

		public MixerIngredientViewFactoryFromPrefabs(
				IMixerIngredientPrefabProvider prefabProvider,
				IMixerIngredientRoot mixerIngredientRoot) {
			_prefabProvider = prefabProvider;
			_mixerIngredientRoot = mixerIngredientRoot;
		}

		public MixerIngredientView Create(IngredientId ingredientId) {
			var prefab = _prefabProvider.GetPrefab(ingredientId);
			// Each call makes a new instance. Reuse of inactive ingredients happens in the
			// ingredients model instead.
			return GameObject.Instantiate(prefab, _mixerIngredientRoot.Root);
		}
	}
}
