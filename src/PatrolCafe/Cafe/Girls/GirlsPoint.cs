/*
 * An idle spot tagged with a room; its way point is rebuilt from the transform's current pose on
 * each read.
 */
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Cafe.Tables;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    public class GirlsPoint : MonoBehaviour, IGirlsPoint
    {
        [SerializeField]
        private RoomTypes _room;
        
        public RoomTypes Room => _room;
        public WayPoint WayPoint => new WayPoint(transform.position, transform.rotation);
    }
}
