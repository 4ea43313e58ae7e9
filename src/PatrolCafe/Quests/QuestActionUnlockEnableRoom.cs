/*
 * Quest action that marks the configured room as ready to unlock in progress and completes within
 * Start; Update and LateUpdate are empty.
 */
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;
using UnityEngine;

namespace PatrolCafe.Quests
{
    public class QuestActionUnlockEnableRoom : BaseQuestAction<ConfigQuestActionUnlockEnableRoom>
    {
        private readonly IRoomsProgress _roomsProgress;

        public QuestActionUnlockEnableRoom(BaseConfigQuestAction config,
            IRoomsProgress roomsProgress) : base(config)
        {
            _roomsProgress = roomsProgress;
        }

        public override bool IsCompleted { get; protected set; }

        public override void Start()
        {
            _roomsProgress.SetReadyToUnlock(ConfigQuestAction.RoomType, true);
            IsCompleted = true;
        }

        public override void Update() {}

        public override void LateUpdate(){}

    }
}
