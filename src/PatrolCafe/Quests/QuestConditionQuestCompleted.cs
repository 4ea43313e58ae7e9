/*
 * Condition met when quest progress records the configured quest as completed; a QuestId of None
 * counts as met without checking progress.
 */
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;

namespace PatrolCafe.Quests
{
	public class QuestConditionQuestCompleted : BaseQuestCondition<ConfigQuestConditionQuestCompleted>
	{
		private readonly IQuestsProgress _questsProgress;

		public QuestConditionQuestCompleted(IQuestsProgress questsProgress, BaseConfigQuestCondition config) : base(config)
		{
			_questsProgress = questsProgress;
		}

		public override bool IsMet => ConfigQuestCondition.QuestId == QuestIds.None || _questsProgress.IsQuestCompleted(ConfigQuestCondition.QuestId);
	}
}
