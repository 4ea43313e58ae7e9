using DRARITEC.Generic.Config.Templates;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Cafe.Locs;
using PatrolCafe.Cafe.Props;
using PatrolCafe.Config;

namespace PatrolCafe.Cafe
{
    public enum WaypointIds
    {
        /// <summary>
        /// None is zero, so an unset waypoint field never means Default.
        /// </summary>
        None,
        Default,
        CatTalking,
        Entrance,
        AlyonkaTalking
    }
}
