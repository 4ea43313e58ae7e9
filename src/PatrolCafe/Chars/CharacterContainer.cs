/*
 * Keeps the live character controllers, ticks them each frame, drops those whose model is
 * Destroyed, and acts as the plot spawner for every character that has a config entry.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config;
using PatrolCafe.Cafe.Tables;
using DRARITEC.MVC;

namespace PatrolCafe.Chars
{
  public class CharacterContainer: IModel, IPlotCharacterSpawner
  {
    private readonly CharacterSpawner _characterSpawner;
    private readonly ConfigCharacters _configCharacters;

    private readonly List<CharacterController> _characterControllers;

    public CharacterContainer(CharacterSpawner characterSpawner, ConfigCharacters configCharacters)
    {
      _characterSpawner = characterSpawner;
      _configCharacters = configCharacters;
      _characterControllers = new List<CharacterController>();
    }

    #region IModel

    public void Update()
    {
      foreach (var characterController in _characterControllers)
      {
        characterController.Update();
      }

      // Removal runs after the loop because changing a List inside foreach throws; a controller
      // marked Destroyed still gets this frame's Update.
      _characterControllers.RemoveAll(c => c.Model.State == CharacterStates.Destroyed);
    }
    public void LateUpdate()
    {
      foreach (var characterController in _characterControllers)
      {
        characterController.LateUpdate();
      }
    }

    #endregion

    #region IPlotCharacterSpawner
    public bool CanSpawnPlotCharacter(Characters character)
    {
      // Depends only on the config, not on whether the character already exists.
      return _configCharacters.Settings.Any(x => x.Character == character);
    }
    public IMoveableModel GetPlotCharacter(Characters character)
    {
      // Returns the earliest spawned instance when several share the character, or null if none
      // has been spawned or all were removed.
      var targetCharacterController = _characterControllers.FirstOrDefault(c => c.Model.Character == character);
      if (targetCharacterController != null)
      {
        return targetCharacterController.Model;
      }
      return null;
    }
    public void SpawnPlotCharacter(Characters character, WayPoint initPoint)
    {
      // Nothing checks for duplicates, so calling this twice creates two instances.
      var characterController = _characterSpawner.Create(character, initPoint);
      _characterControllers.Add(characterController);
    }

    #endregion
  }
}
