/*
 * Waypoint identifiers; None is zero, and Default is a separate member with value 1.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;

namespace PatrolCafe.Cafe
{
    public enum WaypointIds
    {
        None,
        Default,
        CatTalking,
        Entrance,
        AlyonkaTalking
    }
}
