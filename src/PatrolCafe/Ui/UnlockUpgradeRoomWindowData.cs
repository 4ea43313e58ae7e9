/*
 * Carries the chosen room into the unlock/upgrade window. The room type cannot change after
 * construction.
 */
using PatrolCafe.Cafe.Rooms;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class UnlockUpgradeRoomWindowData : BaseWindowData
    {
        public UnlockUpgradeRoomWindowData(RoomTypes roomType) => RoomType = roomType;

        public RoomTypes RoomType { get; private set; }
    }
}
