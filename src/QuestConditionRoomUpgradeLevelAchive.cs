/*
 * Quest condition met when the configured room's upgrade level in progress is at least the
 * configured level; for example, level 3 meets a requirement of 2.
 */
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Quests;

public class QuestConditionRoomUpgradeLevelAchive : BaseQuestCondition<ConfigQuestConditionRoomUpgradeLevelAchive>
{
	private readonly IRoomsProgress _roomsProgress;

	public QuestConditionRoomUpgradeLevelAchive(IRoomsProgress roomsProgress, BaseConfigQuestCondition config) : base(config)
	{
		_roomsProgress = roomsProgress;
	}

	public override bool IsMet => _roomsProgress.GetUpgradeLevelOfRoom(ConfigQuestCondition.Room) >= ConfigQuestCondition.UpgradeLevel;
}
