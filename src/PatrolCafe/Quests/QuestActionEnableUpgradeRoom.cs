/*
 * Quest action that adds one available upgrade for the configured room during Start and completes
 * at once; Update and LateUpdate do nothing.
 */
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;
using UnityEngine;

namespace PatrolCafe.Quests
{
    public class QuestActionEnableUpgradeRoom : BaseQuestAction<ConfigQuestActionEnableUpgradeRoom>
    {
        private readonly IRoomsProgress _roomsProgress;
        private readonly ConfigRooms _configRooms;

        public QuestActionEnableUpgradeRoom(BaseConfigQuestAction config,
            IRoomsProgress roomsProgress,
            ConfigRooms configRooms) : base(config)
        {
            _roomsProgress = roomsProgress;
            _configRooms = configRooms;
        }

        public override bool IsCompleted { get; protected set; }

        public override void Start()
        {
            // Completion is set first, so the action also finishes when the early return below is
            // taken.
            IsCompleted = true;
            var roomType = ConfigQuestAction.RoomType;
            var currentUpgradeLevel = _roomsProgress.GetUpgradeLevelOfRoom(roomType);
            var maxUpgradesCount = _configRooms.GetRoomSettings(roomType).UpgradeRequirements.Count;
            // An upgrade level equal to the number of upgrade requirements means no upgrade is
            // left. For example, level 3 with 3 requirements logs an error and adds nothing.
            if (currentUpgradeLevel == maxUpgradesCount)
            {
                Debug.LogErrorFormat("Current upgrade level {0} equals to max upgrades {1}", currentUpgradeLevel,
                    maxUpgradesCount);
                return;
            }

            _roomsProgress.AddNewAvailableUpgrade(ConfigQuestAction.RoomType);
            // Set only when an upgrade was actually added.
            IsReadyToSaveProgress = true;
        }

        public override void LateUpdate() { }

        public override void Update() { }
    }
}
