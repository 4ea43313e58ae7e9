/*
 * Saved quest progress grouped into per-storyline records, plus the last completed quest and a day
 * counter. Storyline records are created on demand by GetStorylineProgress, so even lookups can
 * add an entry and mark the part changed. SetQuestCompleted stamps each newly completed quest with
 * the current day, then advances the counter by one.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Items;
using PatrolCafe.Config.Quests;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    public class QuestsProgress : BaseProgressPart, IQuestsProgress
    {
        [SerializeField] private List<StorylineProgress> _storylineProgresses;
        [SerializeField] private QuestIds _lastCompletedQuest = QuestIds.None;
        [SerializeField] private int _dayCounter;

        private List<StorylineProgress> StorylineProgresses
        {
            get
            {
                // The new empty list is flagged as changed so it is written on the next save.
                if (_storylineProgresses == null)
                {
                    _storylineProgresses = new List<StorylineProgress>();
                    IsChanged = true;
                }

                return _storylineProgresses;
            }
        }

        public QuestIds LastCompletedQuest => _lastCompletedQuest;

        /// <summary>
        /// Текущий игровой день (День в игре...), на котором находится персонаж.
        /// </summary>
        public int DayCounter
        {
            get => _dayCounter;
            private set
            {
                if (value == _dayCounter) return;

                _dayCounter = value;
                IsChanged = true;
            }
        }

        public QuestIds GetLastCompletedQuestOfStoryline(StorylineIds storylineId)
        {
            return GetStorylineProgress(storylineId).LastCompletedQuestId;
        }

        public CompletedQuestData[] GetCompletedQuests(StorylineIds storylineId)
        {
            var storyLineProgress = GetStorylineProgress(storylineId);
            return storyLineProgress != null ? storyLineProgress.GetCompletedQuests() : null;
        }

        public bool IsQuestCompleted(QuestIds questId)
        {
            // Searches every storyline, so a quest id is checked without needing its storyline.
            return StorylineProgresses.Any(sp => sp.IsQuestCompleted(questId));
        }

        public void SetQuestCompleted(QuestInfo questInfo, Items item = Items.None)
        {
            if (questInfo.IsEmpty)
            {
                Debug.LogError("To save quest as completed both storylineId and questId must be not equal 'None'.");
                return;
            }

            var storyLine = GetStorylineProgress(questInfo.StorylineId);
            // A quest already recorded only logs a warning; neither the day counter nor the last
            // completed quest moves.
            if (storyLine.IsQuestCompleted(questInfo.QuestId))
            {
                Debug.LogWarningFormat("Quest {0} is already saved as completed.", questInfo);
                return;
            }
            
            // Day stamp taken before the increment: with the counter at 3, the quest is recorded
            // on day 3 and the counter becomes 4.
            storyLine.SetQuestCompleted(questInfo.QuestId, _dayCounter, item);
            _lastCompletedQuest = questInfo.QuestId;
            // Incremented through the field, bypassing the DayCounter setter; IsChanged is raised
            // just below instead.
            _dayCounter++;

            IsChanged = true;
        }

        private StorylineProgress GetStorylineProgress(StorylineIds storylineId)
        {
            var storylineProgress = StorylineProgresses.FirstOrDefault(sp => sp.StorylineId == storylineId);

            // Unknown storyline: create and keep an empty record, flagging the part as changed.
            if (storylineProgress == null)
            {
                storylineProgress = new StorylineProgress(storylineId);
                StorylineProgresses.Add(storylineProgress);
                IsChanged = true;
            }

            return storylineProgress;
        }
    }
}
