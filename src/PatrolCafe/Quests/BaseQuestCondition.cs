/*
 * Base for quest conditions: it keeps the config cast to ConfigT, which is null for another config
 * type, and leaves IsMet to subclasses.
 */
using PatrolCafe.Config.Quests;

namespace PatrolCafe.Quests
{
	public abstract class BaseQuestCondition<ConfigT> : IQuestCondition where ConfigT : BaseConfigQuestCondition
	{
		protected BaseQuestCondition(BaseConfigQuestCondition config)
		{
			ConfigQuestCondition = config as ConfigT;
		}

		protected ConfigT ConfigQuestCondition { get; private set; }

		public abstract bool IsMet { get; }
	}
}
