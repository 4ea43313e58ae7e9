/*
 * IQuestsProgress that keeps no state: it always reports day 1, no completed quests, no last quest
 * and a null completed list, and its writes do nothing, so callers can run without saved quest
 * data.
 */
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    public class QuestsProgressMock : IQuestsProgress
    {
        public int DayCounter => 1;

        public bool IsQuestCompleted(Config.Quests.QuestIds questId)
        {
            return false;
        }

        public void IncrementDayCounter()
        {
        }

        public void SetQuestCompleted(Config.Quests.QuestInfo questInfo, Cafe.Items.Items item = Cafe.Items.Items.None)
        {
        }

        public Config.Quests.QuestIds GetLastCompletedQuestOfStoryline(Config.Quests.StorylineIds storylineId)
        {
            return Config.Quests.QuestIds.None;
        }

        public CompletedQuestData[] GetCompletedQuests(Config.Quests.StorylineIds storyLineId)
        {
            return null;
        }
    }
}
