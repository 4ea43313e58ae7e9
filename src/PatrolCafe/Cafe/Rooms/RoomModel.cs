/*
 * Tracks one room's unlock and upgrade status by polling IRoomsProgress, and opens the room's
 * unlock/upgrade window on request. The constructor takes a first reading. Each Update then
 * refreshes the upgrade level and unlock readiness, and drops the reference to a window that has
 * closed.
 */
using DRARITEC.MVC;
using PatrolCafe.Ui;
using PatrolCafe.PlayerProgress;
using UnityEngine;

namespace PatrolCafe.Cafe.Rooms
{
    public class RoomModel : IRoomModel
    {
        private readonly WindowsSpawner _windowsSpawner;
        private readonly IRoomsProgress _roomsProgress;

        /// <summary>
        /// Null when no window has been opened. A closed window can stay here until Update clears
        /// it or ShowUnlockWindow replaces it.
        /// </summary>
        private UnlockUpgradeRoomWindowModel _unlockUpgradeRoomWindowModel;

        public RoomModel(RoomTypes roomType, WindowsSpawner windowsSpawner, IRoomsProgress roomsProgress)
        {
            Type = roomType;

            _windowsSpawner = windowsSpawner;
            _roomsProgress = roomsProgress;

            IsReadyToUnlock = _roomsProgress.IsReadyToUnlock(Type);
            UpgradeLevel = _roomsProgress.GetUpgradeLevelOfRoom(Type);
        }

        public RoomTypes Type { get; private set; }
        public Vector3 UnlockUpgradeMarkPosition { get; private set; }
        public bool IsReadyToUnlock { get; private set; }
        public bool IsReadyToUpgrade { get; private set; }
        public int UpgradeLevel { get; private set; }


        public void Update()
        {
            CheckIsUpgrade();
            CheckIsUnlockEnable();
            if (!IsReadyToUnlock || _unlockUpgradeRoomWindowModel == null)
            { return; }
            
            CheckWindowsState();
        }

        public void SetMarkPosition(Vector3 position)
        {
            UnlockUpgradeMarkPosition = position;
        }

        /// <summary>
        /// A new window is created only when none is tracked or the tracked one has closed, so
        /// repeated clicks do not stack windows.
        /// </summary>
        public void ShowUnlockWindow()
        {
            if (_unlockUpgradeRoomWindowModel == null ||
                _unlockUpgradeRoomWindowModel.State == WindowStates.Closed)
            {
                _unlockUpgradeRoomWindowModel = _windowsSpawner
                    .CreateWithData<UnlockUpgradeRoomWindowController, UnlockUpgradeRoomWindowData>(
                        new UnlockUpgradeRoomWindowData(Type)).Model;
            }
        }

        public void LateUpdate()
        { }
        
        void CheckWindowsState()
        {
            if (_unlockUpgradeRoomWindowModel != null &&
                _unlockUpgradeRoomWindowModel.State == WindowStates.Closed)
            {
                _unlockUpgradeRoomWindowModel = null;
            }
        }

        /// <summary>
        /// IsReadyToUpgrade is true only for the Update in which the level changed. With a stored
        /// level of 1 and progress reporting 2, it becomes 2 and true; on the next Update both are
        /// 2 and it resets to false.
        /// </summary>
        private void CheckIsUpgrade()
        {
            var upgradeLevel = _roomsProgress.GetUpgradeLevelOfRoom(Type);
            if (UpgradeLevel != upgradeLevel)
            {
                UpgradeLevel = upgradeLevel;
                IsReadyToUpgrade = true;
            }
            else
            {
                IsReadyToUpgrade = false;
            }
        }

        private void CheckIsUnlockEnable()
        {
            // A room that is already active is never offered for unlocking, whatever
            // IsReadyToUnlock in progress reports.
            IsReadyToUnlock = !_roomsProgress.IsRoomActive(Type) &&
                              _roomsProgress.IsReadyToUnlock(Type);
        }
    }
}
