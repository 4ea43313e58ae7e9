/*
 * Resolves the condition factory bound with the config's runtime type as its identifier from the
 * Zenject container, and passes creation on to that factory.
 */
using PatrolCafe.Config.Quests;
using Zenject;

namespace PatrolCafe.Quests
{
	public class QuestConditionFactoryByConfigType : IFactory<BaseConfigQuestCondition, IQuestCondition>
	{
		private readonly DiContainer _container;

		public QuestConditionFactoryByConfigType(DiContainer container)
		{
			_container = container;
		}

		public IQuestCondition Create(BaseConfigQuestCondition config)
		{
			IQuestCondition questCondition = _container.ResolveId<QuestConditionFactory>(config.GetType()).Create(config);

			return questCondition;
		}
	}
}
