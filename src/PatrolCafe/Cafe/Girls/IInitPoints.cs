/*
 * Looks up the way point assigned to a girl; it extends IRoot.
 */
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Cafe.Tables;

namespace PatrolCafe.Cafe.Girls
{
    public interface IInitPoints : IRoot
    {
        WayPoint GetPointByGirl(Girls girl);
    }
}
