/*
 * Picks the quest factory bound under the config's runtime type and delegates creation to it, so
 * each concrete config type needs its own binding.
 */
using PatrolCafe.Config.Quests;
using Zenject;

namespace PatrolCafe.Quests
{
	public class QuestFactoryByConfigType : IFactory<BaseConfigQuest, IQuest>
	{
		private readonly DiContainer _container;

		
		public QuestFactoryByConfigType(DiContainer container)
		{
			_container = container;
		}

		public IQuest Create(BaseConfigQuest config)
		{
			return _container
			      .ResolveId<QuestFactoryByConfig>(config.GetType())
			      .Create(config);
		}
	}
}
