/*
 * Holds room unlock and upgrade offers that are not yet permanent, in two in-memory lists not
 * marked for serialization. RoomUpgrade consumes offers as rooms are upgraded. MergeToPermanent
 * copies whatever remains into the permanent RoomsProgress and then empties both lists.
 */
using PatrolCafe.Cafe.Rooms;
using System.Collections.Generic;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    public class RoomsTempProgress : BaseTempProgress
    {
        private readonly RoomsProgress            _roomsProgress;
        private readonly List<RoomTypes>  _unlockAvailableRooms;
        private readonly List<RoomTypes>  _upgradeAvailableRooms;

        public RoomsTempProgress(RoomsProgress roomsProgress)
        {
            _roomsProgress          = roomsProgress;
            _unlockAvailableRooms   = new List<RoomTypes>();
            _upgradeAvailableRooms  = new List<RoomTypes>();
        }

        public bool IsUnlockRoomAvailable( RoomTypes room )
        {
            return _unlockAvailableRooms.Contains( room );
        }

        /// <summary>
        /// Passing false removes the room from the pending unlock list; passing true marks it as
        /// available, and a room already listed is only logged.
        /// </summary>
        public void SetRoomUnlockAvailable( RoomTypes room, bool state )
        {
            if( !state )
            {
                _unlockAvailableRooms.Remove( room );

                return;
            }

            if( _unlockAvailableRooms.Contains( room ) )
            {
                Debug.LogWarningFormat( "Can't set room {0} available. {0} is already available", room.ToString() );

                return;
            }

            _unlockAvailableRooms.Add( room );
        }

        public bool HasAnyAvailableUpgrade()
        {
            return _upgradeAvailableRooms.Count > 0;
        }

        /// <summary>
        /// Duplicates are kept, and RoomUpgrade removes one entry per upgrade.
        /// </summary>
        public void AddNewUpgrade( RoomTypes room )
        {
            _upgradeAvailableRooms.Add( room );
        }

        public bool HasUpgrade( RoomTypes room )
        {
            return _upgradeAvailableRooms.Contains( room );
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<RoomTypes> GetUpgradesList()
        {
            return _upgradeAvailableRooms;
        }

        /// <summary>
        /// Reads the permanent level, so it has to run before the permanent upgrade. At level 0 the
        /// upgrade is an unlock, so both the pending unlock entry and the permanent ready flag are
        /// cleared. Otherwise one pending upgrade offer is removed here, and
        /// RoomsProgress.UpgradeRoom removes one from the permanent list. An upgrade offered in
        /// both lists therefore loses one entry from each.
        /// </summary>
        public void RoomUpgrade( RoomTypes room )
        {
            if( _roomsProgress.GetUpgradeLevelOfRoom( room ) == 0 )
            {
                if( _unlockAvailableRooms.Contains( room ) )
                {
                    _unlockAvailableRooms.Remove( room );
                }

                if( _roomsProgress.IsReadyToUnlock( room ) )
                {
                    _roomsProgress.SetReadyToUnlock( room, false );
                }
            }
            else
            {
                if( _upgradeAvailableRooms.Contains( room ) )
                {
                    _upgradeAvailableRooms.Remove( room );
                }
            }
        }

        /// <summary>
        /// Clears both pending lists, after a merge or when the pending state is discarded.
        /// </summary>
        public override void Reset()
        {
            _unlockAvailableRooms.Clear();
            _upgradeAvailableRooms.Clear();
        }

        /// <summary>
        /// Each pending unlock sets the permanent ready flag, and each pending upgrade is appended
        /// to the permanent list; both calls mark the permanent part changed. Duplicates carry over
        /// as they are, and Reset then empties the lists.
        /// </summary>
        protected override void Merge()
        {
            foreach( var room in _unlockAvailableRooms )
            {
                _roomsProgress.SetReadyToUnlock( room, true );
            }

            foreach( var room in _upgradeAvailableRooms )
            {
                _roomsProgress.AddNewAvailableUpgrade( room );
            }
        }
    }
}
