/*
 * Pairs a girl value with the way point assigned to her.
 */
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Cafe.Tables;

namespace PatrolCafe.Cafe.Girls
{
    public interface IInitPoint
    {
        Girls Girl { get; }
        WayPoint Point { get; }
    }
}
