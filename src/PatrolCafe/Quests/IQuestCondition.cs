/*
 * A condition whose only member reports whether it is met.
 */
namespace PatrolCafe.Quests
{
    public interface IQuestCondition
    {
        bool IsMet { get; }
    }
}
