/*
 * Pairs a way point with the room type it belongs to.
 */
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Cafe.Tables;

namespace PatrolCafe.Cafe.Girls
{
    public interface IGirlsPoint
    {
        RoomTypes Room { get; }
        WayPoint WayPoint { get; }
    }
}
