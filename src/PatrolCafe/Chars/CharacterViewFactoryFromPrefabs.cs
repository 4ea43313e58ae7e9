/*
 * Instantiates the configured prefab view for a character at a waypoint's position and rotation.
 */
using System.Linq;
using PatrolCafe.Config;
using PatrolCafe.Cafe.Tables;
using Zenject;
using Object = UnityEngine.Object;

namespace PatrolCafe.Chars
{
  public class CharacterViewFactoryFromPrefabs : IFactory<Characters, WayPoint, CharacterView>
  {
    private readonly ConfigCharacters _configCharacters;

    public CharacterViewFactoryFromPrefabs(ConfigCharacters configCharacters)
    {
      _configCharacters = configCharacters;
    }

    public CharacterView Create(Characters character, WayPoint initPoint)
    {
      // First throws InvalidOperationException when no setting exists for the character;
      // CanSpawnPlotCharacter checks the same list.
      var prefab = _configCharacters.Settings.First(s => s.Character == character).PrefabCharacterView;
      return Object.Instantiate(prefab, initPoint.Position, initPoint.Rotation);
    }
  }
}
