/*
 * Zenject factory type that builds a quest condition from its config.
 */
using PatrolCafe.Config.Quests;
using Zenject;

namespace PatrolCafe.Quests
{
	public class QuestConditionFactory : Factory<BaseConfigQuestCondition, IQuestCondition> { }
}
