/*
 * Serializable record of one storyline's completed quests, kept in completion order with the day
 * and item of each.
 */
using PatrolCafe.Cafe.Items;
using PatrolCafe.Config.Quests;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    [System.Serializable]
    public class StorylineProgress
    {
        [SerializeField]
        private StorylineIds _storylineId;
        [SerializeField]
        private List<CompletedQuestData> _completedQuests;

        public StorylineProgress( StorylineIds storylineId )
        {
            _storylineId      = storylineId;
            _completedQuests  = new List<CompletedQuestData>();
        }

        public StorylineIds StorylineId => _storylineId;

        /// <summary>
        /// Depends on insertion order: gives the most recently recorded quest, or QuestIds.None
        /// when nothing is completed.
        /// </summary>
        public QuestIds LastCompletedQuestId
        {
            get
            {
                var questData = _completedQuests.LastOrDefault();
                return questData != null ? questData.QuestId : QuestIds.None;
            }
        }

        /// <summary>
        /// Returns a new array, so adding or removing entries on it leaves the stored list
        /// unchanged.
        /// </summary>
        public CompletedQuestData[] GetCompletedQuests()
        {
            return _completedQuests.ToArray();
        }

        /// <summary>
        /// Appends without checking, so recording the same quest twice gives two entries.
        /// </summary>
        public void SetQuestCompleted( QuestIds questId, int day, Items item )
        {
            _completedQuests.Add( new CompletedQuestData( day, questId, item ) );
        }

        public bool IsQuestCompleted( QuestIds questId )
        {
            return _completedQuests.Any( p => p.QuestId == questId );
        }

    }
}
