/*
 * Player progress for rooms: which room types are active, each room's upgrade level, a
 * ready-to-unlock flag per room, and available upgrades, read per room, as a yes-or-no for any
 * room, or as a list.
 */
using PatrolCafe.Cafe.Rooms;
using System.Collections.Generic;

namespace PatrolCafe.PlayerProgress
{
    public interface IRoomsProgress
    {
        IEnumerable<RoomTypes> ActiveRoomTypes { get; }

        bool IsRoomActive(RoomTypes roomType);

        int GetUpgradeLevelOfRoom(RoomTypes roomType);
        void UpgradeRoom(RoomTypes roomType);

        bool IsReadyToUnlock(RoomTypes room);
        void SetReadyToUnlock(RoomTypes room, bool state);
        void AddNewAvailableUpgrade(RoomTypes room);
        bool CanUpgradeRoom(RoomTypes room);
        bool IsAnyUpgradeAvailable();
        List<RoomTypes> GetUpgradesList();
    }
}
