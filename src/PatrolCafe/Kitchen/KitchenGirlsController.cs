/*
 * Creates one girl for each machine in the machine container, through the spawner. It then hands
 * the scene's places and the collected girl models to the kitchen girls model. On every update and
 * late update, it forwards the tick to each girl controller in turn. Machines whose girl cannot be
 * spawned are left out of both the controller list and the model map.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using PatrolCafe.Machines;

namespace PatrolCafe.Kitchen
{
	public class KitchenGirlsController : BaseController<IKitchenGirlsModel, IKitchenGirlsView>
	{
		private List<KitchenGirlController> _girlControllers;
		private Dictionary<MachineTypes, IKitchenGirlModel> _girlModels;

		public KitchenGirlsController(IKitchenGirlsModel model, IKitchenGirlsView view, KitchenGirlsSpawner spawner, MachinesContainer machinesContainer) : base(model, view)
		{
			// Must run before SetGirlsModels, because it is what fills _girlModels.
			SpawnKitchenGirls(spawner, machinesContainer);

			Model.SetPlaces(View.Places);
			Model.SetGirlsModels(_girlModels);
		}

		protected override void Updated()
		{
			base.Updated();
			foreach (var controller in _girlControllers)
				controller.Update();
		}

		protected override void LateUpdated()
		{
			base.LateUpdated();
			foreach (var controller in _girlControllers)
				controller.LateUpdate();
		}


		private void SpawnKitchenGirls(KitchenGirlsSpawner spawner, MachinesContainer machinesContainer)
		{
			_girlControllers = new List<KitchenGirlController>();
			_girlModels = new Dictionary<MachineTypes, IKitchenGirlModel>();

			// Two machines of the same type would make Dictionary.Add below throw
			// ArgumentException.
			var machineTypes = machinesContainer.Machines.Select(x => x.MachineType);
			foreach (var machineType in machineTypes)
			{
				var controller = spawner.MakeNewKitchenGirlController(machineType);
				// A null controller means the machine has no prefab. It is skipped, so later moves
				// for that machine type are ignored.
				if (controller == null)
					continue;

				_girlControllers.Add(controller);
				_girlModels.Add(machineType, controller.Model);
			}
		}
	}
}
