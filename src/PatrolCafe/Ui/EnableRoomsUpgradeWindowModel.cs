/*
 * Supplies the picker window with room data taken from the room config and the player's room
 * progress. It also opens the unlock/upgrade window for a chosen room through the window spawner.
 */
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using System.Collections.Generic;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class EnableRoomsUpgradeWindowModel : BaseWindowModel
    {
        private readonly WindowsSpawner _windowsSpawner;
        private readonly ConfigRooms _configRooms;
        private readonly IRoomsProgress _roomsProgress;

        public EnableRoomsUpgradeWindowModel(WindowsSpawner windowsSpawner, ConfigRooms configRooms, IRoomsProgress roomsProgress)
        {
            _windowsSpawner = windowsSpawner;
            _configRooms = configRooms;
            _roomsProgress = roomsProgress;
        }

        /// <summary>
        /// Read from the progress object on every access, so each read gives the list as it is at
        /// that moment.
        /// </summary>
        public List<RoomTypes> UpgradesList => _roomsProgress.GetUpgradesList();

        public override bool CanBeClosedWithBack => false;
        public override bool IsClosingWithBackBlocked => true;

        public void OpenUpgradeWindow(RoomTypes roomType)
        {
            _windowsSpawner.CreateWithData<UnlockUpgradeRoomWindowController, UnlockUpgradeRoomWindowData>(new UnlockUpgradeRoomWindowData(roomType));
        }

        public Sprite GetRoomPreview(RoomTypes roomType)
        {
            var settings = _configRooms.GetRoomSettings(roomType);
            int upgradeLevel = GetRoomUpgradeLevel(roomType);
            // A level equal to the requirement count means no upgrade is left, so the last entry's
            // sprite is shown. Otherwise the entry at the current level, which is the next step,
            // is used. With three entries, level 3 gives index 2 and level 1 gives index 1.
            if(upgradeLevel == settings.UpgradeRequirements.Count)
            {
                return settings.UpgradeRequirements[upgradeLevel - 1].UnlockRoomSprite;
            }

            return settings.UpgradeRequirements[upgradeLevel].UnlockRoomSprite; 
        }

        public string GetRoomName(RoomTypes room)
        {
            var data = _configRooms.GetRoomSettings(room);
            return UnityUi.Localization.Localization.Get(data.RoomNamelocalizationKey);
        }

        public int GetRoomUpgradeLevel(RoomTypes room)
        {
            int level = _roomsProgress.GetUpgradeLevelOfRoom(room);
            return level;
        }
    }
}
