/*
 * Zenject factory that pairs a character model with its view in a controller.
 */
using Zenject;

namespace PatrolCafe.Chars
{
  public class CharacterControllerFactory: Factory<CharacterModel, CharacterView, CharacterController>
  {
    
  }
}
