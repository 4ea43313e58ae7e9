/*
 * A scene marker that exposes an id and the current pose of its transform as a WayPoint.
 */
using PatrolCafe.Cafe.Tables;
using Zenject;
using UnityEngine;

namespace PatrolCafe.Cafe
{
    [RequireComponent(typeof(ZenjectBinding))]
    public class WayPointMonobehaviour : MonoBehaviour
    {
        [SerializeField] private WaypointIds _id;
        public WaypointIds Id => _id;
        /// <summary>
        /// A new snapshot is built on every read, so it follows the transform.
        /// </summary>
        public WayPoint WayPoint => new WayPoint(transform.position, transform.rotation);
    }
}
