/*
 * Combines permanent room progress with pending temporary progress behind one interface. Levels
 * and active rooms are read from the permanent part. Unlock and upgrade offers are written only to
 * the temporary part, and queries on them succeed if either part has the room. Upgrades are
 * applied to both parts.
 */
using System.Collections.Generic;

namespace PatrolCafe.PlayerProgress
{
    using PatrolCafe.Cafe.Rooms;

    public class RoomsProgressWithTemp : IRoomsProgress
    {
        private readonly RoomsProgress      _roomsProgress;
        private readonly RoomsTempProgress  _roomsTempProgress;

        public RoomsProgressWithTemp(RoomsProgress roomsProgress, RoomsTempProgress roomsTempProgress)
        {
            _roomsProgress      = roomsProgress;
            _roomsTempProgress  = roomsTempProgress;
        }
        public IEnumerable<RoomTypes> ActiveRoomTypes => _roomsProgress.ActiveRoomTypes;

        public bool IsRoomActive( RoomTypes roomType )
        {
            return _roomsProgress.IsRoomActive( roomType );
        }

        public int GetUpgradeLevelOfRoom( RoomTypes roomType )
        {
            return _roomsProgress.GetUpgradeLevelOfRoom( roomType );
        }

        /// <summary>
        /// The temporary part must run first. It reads the permanent level before the increment to
        /// tell an unlock (level 0) from an upgrade; afterwards the level would already be at least
        /// 1.
        /// </summary>
        public void UpgradeRoom( RoomTypes roomType )
        {
            _roomsTempProgress.RoomUpgrade( roomType );
            _roomsProgress.UpgradeRoom( roomType );
        }

        public bool IsReadyToUnlock( RoomTypes room )
        {
            return _roomsProgress.IsReadyToUnlock( room ) || _roomsTempProgress.IsUnlockRoomAvailable( room );
        }

        public void SetReadyToUnlock( RoomTypes room, bool state )
        {
            _roomsTempProgress.SetRoomUnlockAvailable( room, state );
        }

        public void AddNewAvailableUpgrade( RoomTypes room )
        {
            _roomsTempProgress.AddNewUpgrade( room );
        }

        public bool CanUpgradeRoom( RoomTypes room )
        {
            return _roomsProgress.CanUpgradeRoom( room ) || _roomsTempProgress.HasUpgrade( room );
        }

        public bool IsAnyUpgradeAvailable()
        {
            return _roomsProgress.IsAnyUpgradeAvailable() || _roomsTempProgress.HasAnyAvailableUpgrade();
        }

        /// <summary>
        /// Builds a fresh list on each call, with permanent entries first; a room offered in both
        /// parts appears twice.
        /// </summary>
        public List<RoomTypes> GetUpgradesList()
        {
            var list = new List<RoomTypes>();

            list.AddRange( _roomsProgress.GetUpgradesList() );
            list.AddRange( _roomsTempProgress.GetUpgradesList() );

            return list;
        }

    }
}
