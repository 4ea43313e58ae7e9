/*
 * Player quest progress: a day counter, per-quest completion, the completed quests of a storyline,
 * and marking a quest done with an optional item that defaults to Items.None.
 */
using PatrolCafe.Config.Quests;
using PatrolCafe.Cafe.Items;

namespace PatrolCafe.PlayerProgress
{
    public interface IQuestsProgress
    {
        int DayCounter { get; }

        bool IsQuestCompleted(QuestIds questId);

        QuestIds GetLastCompletedQuestOfStoryline(StorylineIds storylineId);

        void SetQuestCompleted(QuestInfo questInfo, Items item = Items.None);

        CompletedQuestData[] GetCompletedQuests(StorylineIds storyLineId);
    }
}
