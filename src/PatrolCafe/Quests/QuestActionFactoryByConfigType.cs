/*
 * Picks how an action is created from the config's runtime type. It resolves the
 * QuestActionFactory bound under that Type as its id and passes the config to it.
 */
using PatrolCafe.Config.Quests;
using Zenject;

namespace PatrolCafe.Quests
{
    public class QuestActionFactoryByConfigType : IFactory<BaseConfigQuestAction, IQuestAction>
    {
        private readonly DiContainer _container;

        public QuestActionFactoryByConfigType(DiContainer container)
        {
            _container = container;
        }

        public IQuestAction Create(BaseConfigQuestAction config)
        {
            // The id is the concrete config type, so each config class needs its own binding.
            var factory = _container
                .ResolveId<QuestActionFactory>(
                    config.GetType());

            return factory.Create(config);
        }
    }
}
