/*
 * Zenject factory that turns a quest action config into an IQuestAction.
 */
using PatrolCafe.Config.Quests;
using Zenject;

namespace PatrolCafe.Quests
{
    public class QuestActionFactory : Factory<BaseConfigQuestAction, IQuestAction>
    {
    }
}
