/*
 * Quest condition met while the configured room is active in room progress, checked on each read
 * of IsMet.
 */
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Quests;

public class QuestConditionRoomAvailable : BaseQuestCondition<ConfigQuestConditionRoomAvailable>
{
	private readonly IRoomsProgress _roomsProgress;

	public QuestConditionRoomAvailable(IRoomsProgress roomsProgress, BaseConfigQuestCondition config) : base(config)
	{
		_roomsProgress = roomsProgress;
	}

	public override bool IsMet => _roomsProgress.IsRoomActive(ConfigQuestCondition.Room);
}
