/*
 * Finds scene waypoints by id. Lookups scan the injected list, and the first marker with a
 * matching id wins. An unknown id logs an error and falls back to the Default marker.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Tables;
using UnityEngine;

namespace PatrolCafe.Cafe
{
    public class WayPointsContainer
    {
        private readonly List<WayPointMonobehaviour> _wayPointMonobehaviours;

        public WayPointsContainer(List<WayPointMonobehaviour> wayPointMonobehaviours)
        {
            _wayPointMonobehaviours = wayPointMonobehaviours;
        }

        public WayPoint DefaultWayPoint
        {
            get
            {
                var monobehaviour = _wayPointMonobehaviours.FirstOrDefault(wpm => wpm.Id == WaypointIds.Default);
                // Null when no marker carries the Default id.
                return monobehaviour == null ? null : monobehaviour.WayPoint;
            }
        }

        public WayPoint GetWayPoint(WaypointIds waypointId)
        {
            if(waypointId == WaypointIds.None)
            {
                Debug.LogErrorFormat("Can't get waypoint with id {0}", WaypointIds.None);
                // None is never a real waypoint, so it is rejected without searching.
                return null;
            }
            
            var monobehaviour = _wayPointMonobehaviours.FirstOrDefault(wpm => wpm.Id == waypointId);
            if (monobehaviour != null)
                return monobehaviour.WayPoint;
            
            Debug.LogErrorFormat("Can't find waypoint with id {0}. Returning default waypoint.", waypointId);
            // The fallback can itself be null if no Default marker exists.
            return DefaultWayPoint;
        }
    }
}
