/*
 * Builds one ingredient as a view, a controller and a model, in that order, because the controller
 * needs the view and the model needs the controller. Only the model is returned; the caller works
 * through it.
 */
using DRARITEC.MVC;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserIngredientSpawner : IDispenserIngredientSpawner
    {
        private readonly DispenserIngredientFactory _factoryModels;
        private readonly DispenserIngredientControllerFactory _factoryControllers;
        private readonly DispenserIngredientViewFactory _factoryViews;

        public DispenserIngredientSpawner(
            DispenserIngredientFactory factoryModels,
            DispenserIngredientControllerFactory factoryControllers,
            DispenserIngredientViewFactory factoryViews)
        {
            _factoryModels = factoryModels;
            _factoryControllers = factoryControllers;
            _factoryViews = factoryViews;
        }

        /// <summary>
        /// Each call instantiates a new view; DispenserIngredientsModel calls this only when no
        /// pooled ingredient fits.
        /// </summary>
        public IDispenserIngredient Create(IngredientId ingredientId)
        {
            var view = _factoryViews.Create(ingredientId);
            var controller = _factoryControllers.Create(view);
            var model = _factoryModels.Create(ingredientId, controller);

            return model;
        }
    }
}
