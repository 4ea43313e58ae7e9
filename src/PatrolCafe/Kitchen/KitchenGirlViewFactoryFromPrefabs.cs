/*
 * Creates a girl view for a machine by instantiating the girl prefab from the config. The copy is
 * placed at the kitchen's Ready place, under the kitchen root.
 */
using PatrolCafe.Config;
using Zenject;

namespace PatrolCafe.Kitchen
{
	public class KitchenGirlViewFactoryFromPrefabs : IFactory<MachineTypes, KitchenGirlView>
	{

		private readonly IGirlKitchenProvider _config;
		private readonly IKitchenGirlsView _kitchenGirlsView;

		public KitchenGirlViewFactoryFromPrefabs(IGirlKitchenProvider config, IKitchenGirlsView kitchenGirlsView)
		{
			_config = config;
			_kitchenGirlsView = kitchenGirlsView;
		}

		public KitchenGirlView Create(MachineTypes machineType)
		{
			var placeProvider = _kitchenGirlsView.InitPlace;
			var root = _kitchenGirlsView.Root;

			var prefab = _config.GetGirlPrefabByMachineType(machineType);
			// A machine with no prefab gets no view. The spawner then returns null, and that
			// machine has no girl.
			if (prefab == null)
				return null;

			var copy = UnityEngine.Object.Instantiate(prefab, placeProvider.Position, placeProvider.Rotation, root);
			// The view component is added to the copy at runtime, so the prefab itself does not
			// need to carry it.
			return copy.AddComponent<KitchenGirlView>();
		}
	}
}
