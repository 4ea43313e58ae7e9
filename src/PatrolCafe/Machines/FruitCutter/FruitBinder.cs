/*
 * Wires up the fruit views passed in at construction. For each view it creates a controller around
 * the view and then a model from that controller, and it returns the models in the same order as
 * the views.
 */
using System.Collections.Generic;
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Machines.FruitCutter
{
	public class FruitBinder : IFruitBinder
	{
		private readonly List<FruitView> _fruitViews;
		private readonly FruitModelFactory _modelFactory;
		private readonly FruitControllerFactory _controllerFactory;

		public FruitBinder( List<FruitView> fruitViews, FruitModelFactory modelFactory, FruitControllerFactory controllerFactory )
		{
			_fruitViews = fruitViews;
			_modelFactory = modelFactory;
			_controllerFactory = controllerFactory;
		}

		public List<FruitModel> Bind()
		{
			var models = new List<FruitModel>();
			foreach( FruitView view in _fruitViews )
			{
				// The controller is made first because the model factory takes the controller as
				// its argument.
				FruitController controller = _controllerFactory.Create( view );
				FruitModel model = _modelFactory.Create( controller );

				models.Add( model );
			}

			return models;
		}
	}
}
