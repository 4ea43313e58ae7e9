/*
 * Supplies the girls' idle points, each tagged with a room, and the bar counter way point.
 */
using System.Collections.Generic;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Tables;

namespace PatrolCafe.Cafe.Girls
{
    public interface IGirlsNavigation
    {
        IEnumerable<IGirlsPoint> IdlePoints { get; }
        WayPoint BarCounterPoint { get; }
    }
}
