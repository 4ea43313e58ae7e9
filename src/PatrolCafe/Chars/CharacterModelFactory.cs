/*
 * Zenject factory that creates a character model for a given character id.
 */
using Zenject;

namespace PatrolCafe.Chars
{
  public class CharacterModelFactory: Factory<Characters, CharacterModel>
  {
    
  }
}
