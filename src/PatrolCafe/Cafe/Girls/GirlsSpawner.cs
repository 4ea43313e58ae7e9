/*
 * Creates a girl's view at a start point, then her model, and combines both into a controller
 * through the three factories.
 */
using PatrolCafe.Cafe.Tables;

namespace PatrolCafe.Cafe.Girls
{
	public class GirlsSpawner
	{
		private readonly GirlModelFactory _modelFactory;
		private readonly GirlViewFactory _viewFactory;
		private readonly GirlControllerFactory _controllerFactory;
		private readonly IInitPoints _initPoints;

		public GirlsSpawner(GirlModelFactory modelFactory, GirlViewFactory viewFactory, GirlControllerFactory controllerFactory,
			IInitPoints points)
		{
			_modelFactory = modelFactory;
			_viewFactory = viewFactory;
			_controllerFactory = controllerFactory;
			_initPoints = points;
		}

		public GirlController MakeNewGirlController(Girls girl)
		{
			// Without an explicit point, the girl's own start point comes from the init points
			// provider.
			var initPoint = _initPoints.GetPointByGirl(girl);
			
			return MakeNewGirlController(girl, initPoint);
		}

		public GirlController MakeNewGirlController(Girls girl, WayPoint initPoint)
		{
			var view = _viewFactory.Create(girl, initPoint);
			var model = _modelFactory.Create(girl);
			
			return _controllerFactory.Create(model, view);
		}
	}
}
