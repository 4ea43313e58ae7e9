/*
 * Builds one mixer ingredient in order: its view, then a controller around that view, then a model
 * around the controller, since each step needs the previous result. It then applies linear and
 * angular drag from the mixer config to the model.
 */
using PatrolCafe.Config;

namespace PatrolCafe.Machines.Mixer {
	public class MixerIngredientSpawner : IMixerIngredientSpawner {
		readonly MixerIngredientFactory _factoryModels;
		readonly MixerIngredientControllerFactory _factoryControllers;
		readonly MixerIngredientViewFactory _factoryViews;
		readonly ConfigMixer _configMixer;

		public MixerIngredientSpawner(
				MixerIngredientFactory factoryModels,
				MixerIngredientControllerFactory factoryControllers,
				MixerIngredientViewFactory factoryViews,
				ConfigMixer configMixer) {
			_factoryModels = factoryModels;
			_factoryControllers = factoryControllers;
			_factoryViews = factoryViews;
			_configMixer = configMixer;
		}

		public IMixerIngredient Create(IngredientId ingredientId) {
			var view = _factoryViews.Create(ingredientId);
			var controller = _factoryControllers.Create(view);
			var model = _factoryModels.Create(ingredientId, controller);
			model.Drag = _configMixer.IngredientDrag;
			model.DragAngular = _configMixer.IngredientDragAngular;
			return model;
		}
	}
}
