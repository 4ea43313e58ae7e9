/*
 * Builds one girl's controller in a fixed order: view first, then model, then controller. Building
 * the view first means a girl without a prefab returns null before any model is created. The
 * controller needs both parts, because its constructor copies the view's rotation into the model.
 */
using PatrolCafe.Cafe.Girls;

namespace PatrolCafe.Wardrobe
{
    public class DressroomGirlsSpawner
    {
        private readonly DressroomGirlModelFactory _modelFactory;
        private readonly DressroomGirlViewFactory _viewFactory;
        private readonly DressroomGirlControllerFactory _controllerFactory;

        public DressroomGirlsSpawner(
            DressroomGirlModelFactory modelFactory,
            DressroomGirlViewFactory viewFactory,
            DressroomGirlControllerFactory controllerFactory)
        {
            _modelFactory = modelFactory;
            _viewFactory = viewFactory;
            _controllerFactory = controllerFactory;
        }

        public DressroomGirlController MakeNewDressroomGirlController(Girls girl)
        {
            var view = _viewFactory.Create(girl);
            if (view == null) return null;

            var model = _modelFactory.Create(girl);
            return _controllerFactory.Create(model, view);
        }
    }
}
