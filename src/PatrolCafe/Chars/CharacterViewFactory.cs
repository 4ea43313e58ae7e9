/*
 * Zenject factory that creates a character's view at a waypoint.
 */
using Zenject;
using PatrolCafe.Cafe.Tables;

namespace PatrolCafe.Chars
{
  public class CharacterViewFactory : Factory<Characters, WayPoint, CharacterView>
  {

  }
}
