using PatrolCafe.Cafe.Tables;
using Zenject;

namespace PatrolCafe.Cafe.Girls
{
    /// <summary>
    /// Zenject factory making a waitress view at a waypoint; the binding decides how, e.g. from
    /// prefabs.
    /// </summary>
    public class GirlViewFactory : Factory<Girls, WayPoint, GirlView>
    {
    }
}
