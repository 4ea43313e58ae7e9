/*
 * Builds one freezer ingredient as a view, controller and model triple. The view factory makes the
 * scene object for the id, the controller wraps that view, and the model factory takes the id and
 * the controller. The returned model is what FreezerIngredientsModel pools and updates.
 */
using Zenject;
using PatrolCafe.Config;

namespace PatrolCafe.Machines.Freezer
{
	public class FreezerIngredientsSpawner
	{
		private readonly FreezerIngredientFactory _factoryModels;
		private readonly FreezerIngredientControllerFactory _factoryControllers;
		private readonly FreezerIngredientViewFactory _factoryViews;

		public FreezerIngredientsSpawner( FreezerIngredientFactory factoryModels,
			FreezerIngredientControllerFactory factoryControllers, FreezerIngredientViewFactory factoryViews )
		{
			_factoryModels = factoryModels;
			_factoryControllers = factoryControllers;
			_factoryViews = factoryViews;
		}

		public FreezerIngredient Create( IngredientId ingredientId )
		{
			// 1. create view
			FreezerIngredientView view = _factoryViews.Create( ingredientId );

			// 2. create controller with view
			FreezerIngredientController controller = _factoryControllers.Create( view );

			// 3. create model with controller
			FreezerIngredient model = _factoryModels.Create( ingredientId, controller );

			// 4. return model
			return model;
		}
	}
}
