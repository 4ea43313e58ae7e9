/*
 * Assembles one character from three factories: the model first, then a view placed at the initial
 * waypoint, then a controller linking the two.
 */
using PatrolCafe.Cafe.Tables;

namespace PatrolCafe.Chars
{
  public class CharacterSpawner
  {
    private readonly CharacterModelFactory _modelFactory;
    private readonly CharacterControllerFactory _controllerFactory;
    private readonly CharacterViewFactory _viewFactory;

    public CharacterSpawner(CharacterModelFactory modelFactory,
                            CharacterControllerFactory controllerFactory,
                            CharacterViewFactory viewFactory)
    {
      _modelFactory = modelFactory;
      _controllerFactory = controllerFactory;
      _viewFactory = viewFactory;
    }

    public CharacterController Create(Characters character, WayPoint initPoint)
    {
      var characterModel = _modelFactory.Create(character);
      var characterView = _viewFactory.Create(character, initPoint);
      var characterController = _controllerFactory.Create(characterModel, characterView);

      // The controller isn't kept here; the caller must store and tick it, as CharacterContainer
      // does.
      return characterController;
    }
  }
}
