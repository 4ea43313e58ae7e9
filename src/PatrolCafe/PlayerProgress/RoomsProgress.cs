/*
 * Permanent, serializable progress for every room, plus a list of offered room upgrades. The room
 * entries and the list are created lazily when their fields are null. Each mutator sets IsChanged,
 * while the queries only read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    using PatrolCafe.Cafe.Rooms;

    public class RoomsProgress : BaseProgressPart, IRoomsProgress
    {
        [SerializeField]
        private RoomProgress[] _rooms;
        [SerializeField]
        private List<RoomTypes> _upgradesList;

        /// <summary>
        /// When no array exists, builds one entry per RoomTypes value in enum order and upgrades
        /// Hall once. Hall therefore starts at level 1 and counts as active, while every other room
        /// starts locked.
        /// </summary>
        private RoomProgress[] Rooms
        {
            get {
                if(_rooms == null )
                {
                    var roomTypes   = System.Enum.GetValues( typeof( RoomTypes ) ).Cast<RoomTypes>().ToArray();
                    _rooms          = new RoomProgress[roomTypes.Length];

                    for( int i = 0; i < _rooms.Length; i++ )
                    {
                        _rooms[i] = new RoomProgress( roomTypes[i] );

                        if( _rooms[i].Type == RoomTypes.Hall )
                        {
                            _rooms[i].UpgradeRoom();
                        }
                    }
                }

                return _rooms;
            }
        }

        private List<RoomTypes> UpgradeList
        {
            get {
                if( _upgradesList == null )
                {
                    _upgradesList = new List<RoomTypes>();
                }

                return _upgradesList;
            }
        }

        /// <summary>
        /// Deferred LINQ, so each enumeration reflects the room levels at that moment.
        /// </summary>
        public IEnumerable<RoomTypes> ActiveRoomTypes => Rooms.Where( r => r.IsActive ).Select( r => r.Type );

        public bool IsRoomActive( RoomTypes roomType )
        {
            return GetRoom( roomType ).IsActive;
        }

        public int GetUpgradeLevelOfRoom( RoomTypes roomType )
        {
            return GetRoom( roomType ).GetRoomUnpgradeLevel();
        }

        /// <summary>
        /// The level is checked after the increment. Going from 0 to 1 is the unlock and leaves the
        /// list alone, while reaching 2 or higher consumes one offered upgrade. List.Remove drops
        /// only the first matching entry, so a room offered twice keeps one offer.
        /// </summary>
        public void UpgradeRoom( RoomTypes roomType )
        {
            GetRoom( roomType ).UpgradeRoom();

            if( GetUpgradeLevelOfRoom( roomType ) > 1 )
            {
                UpgradeList.Remove( roomType );
            }

            IsChanged = true;
        }

        public bool IsReadyToUnlock( RoomTypes room )
        {
            return GetRoom( room ).IsReadyToUnlock();
        }

        public void SetReadyToUnlock( RoomTypes room, bool state )
        {
            GetRoom( room ).SetReadyToUnlock( state );
            IsChanged = true;
        }

        public void AddNewAvailableUpgrade( RoomTypes room )
        {
            UpgradeList.Add( room );
            IsChanged = true;
        }

        public bool CanUpgradeRoom( RoomTypes room )
        {
            return UpgradeList.Contains( room );
        }

        public bool IsAnyUpgradeAvailable()
        {
            return UpgradeList.Count > 0;
        }

        /// <summary>
        /// Returns the stored list itself, so changes the caller makes alter this progress without
        /// setting IsChanged.
        /// </summary>
        public List<RoomTypes> GetUpgradesList()
        {
            return UpgradeList;
        }

        /// <summary>
        /// FirstOrDefault yields null when no entry has this type.
        /// </summary>
        private RoomProgress GetRoom( RoomTypes room )
        {
            return Rooms.FirstOrDefault( p => p.Type == room );
        }

    }
}
