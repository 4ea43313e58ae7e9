/*
 * Builds a complete girl controller for a machine by creating the view first, then the model, and
 * joining them through the controller factory.
 */
using PatrolCafe.Machines;

namespace PatrolCafe.Kitchen
{
	public class KitchenGirlsSpawner
	{
		private readonly KitchenGirlModelFactory _modelFactory;
		private readonly KitchenGirlViewFactory _viewFactory;
		private readonly KitchenGirlControllerFactory _controllerFactory;

		public KitchenGirlsSpawner(KitchenGirlModelFactory modelFactory, KitchenGirlViewFactory viewFactory, KitchenGirlControllerFactory controllerFactory)
		{
			_modelFactory = modelFactory;
			_viewFactory = viewFactory;
			_controllerFactory = controllerFactory;
		}

		public KitchenGirlController MakeNewKitchenGirlController(MachineTypes machineType)
		{
			// The view is created first so that, when no prefab exists, no model is made and null
			// is returned.
			var view = _viewFactory.Create(machineType);
			if (view == null)
				return null;

			var model = _modelFactory.Create(machineType);
			return _controllerFactory.Create(model, view);
		}
	}
}
