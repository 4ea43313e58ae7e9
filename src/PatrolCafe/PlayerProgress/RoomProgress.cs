/*
 * Serializable record of one room's progress: its type, upgrade level and ready-to-unlock flag,
 * all stored through Unity's SerializeField fields.
 */
using PatrolCafe.Cafe.Rooms;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    [System.Serializable]
    public class RoomProgress
    {
        [SerializeField]
        private RoomTypes _roomType;
        [SerializeField]
        private int _upgradeLevel;
        [SerializeField]
        private bool _isReadyToUnlock;

        public RoomProgress(RoomTypes roomType)
        {
            _roomType = roomType;
        }
        /// <summary>
        /// Level 0 means locked; the first UpgradeRoom call unlocks the room, and each later call
        /// adds one level with no upper bound.
        /// </summary>
        public bool IsActive => _upgradeLevel > 0;
        public RoomTypes Type => _roomType;

        public int GetRoomUnpgradeLevel()
        {
            return _upgradeLevel;
        }

        public void UpgradeRoom()
        {
            _upgradeLevel++;
        }

        public bool IsReadyToUnlock()
        {
            return _isReadyToUnlock;
        }

        public void SetReadyToUnlock(bool state)
        {
            _isReadyToUnlock = state;
        }
    }
}
