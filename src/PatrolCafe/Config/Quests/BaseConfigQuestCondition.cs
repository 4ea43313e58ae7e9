/*
 * Abstract base for the quest conditions, adding no members of its own.
 */
namespace PatrolCafe.Config.Quests
{
    public abstract class BaseConfigQuestCondition : ConfigChangable
    {
    }
}
