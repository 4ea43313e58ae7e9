/*
 * Answers the story book's queries from quest progress, magic item progress and the storyline
 * configs. Unlocked and complete states come from the completed quest lists, with Tutorial counted
 * as part of Main. Note text and item icons are looked up in config. CurrentSelection holds the
 * tab the controller last acted on.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Items;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Ui;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class StoryBookWindowModel : BaseWindowModel
    {
        private readonly IQuestsProgress _questsProgress;
        private readonly IMagicItemsProgress _magicItemsProgress;
        private readonly ConfigMagicItems _configMagicItems;
        private readonly List<ConfigStoryline> _storylines;

        private StorylineIds _currentSelection;

        public StoryBookWindowModel(IQuestsProgress questsProgress, IMagicItemsProgress magicItemsProgress, ConfigMagicItems configMagicItems, List<ConfigStoryline> storylines)
        {
            _questsProgress = questsProgress;
            _magicItemsProgress = magicItemsProgress;
            _configMagicItems = configMagicItems;
            _storylines = storylines;
        }

        public override bool CanBeClosedWithBack => true;

        public override bool IsClosingWithBackBlocked => false;

        public StorylineIds CurrentSelection
        {
            get { return _currentSelection; }
            set { _currentSelection = value; }
        }

        public bool IsCharacterEnable(StorylineIds id)
        {
            // A character counts as enabled once any quest in its storyline is completed.
            return _questsProgress.GetCompletedQuests(id).Length > 0;
        }

        public bool IsStorylineComplete(StorylineIds id)
        {
            // Completion means the configured quest count and the completed count match exactly.
            var count = _storylines.FirstOrDefault(p => p.Id == id).Quests.Count;
            var completedCount = _questsProgress.GetCompletedQuests(id).Length;

            if (id == StorylineIds.Main)
            {
                // Example: Main with 10 quests and Tutorial with 3 need 13 completed in total.
                // Completing 9 plus 3 gives 12, so the storyline is not complete.
                count += _storylines.FirstOrDefault(p => p.Id == StorylineIds.Tutorial).Quests.Count;
                completedCount += _questsProgress.GetCompletedQuests(StorylineIds.Tutorial).Length;
            }

            return count == completedCount;
        }

        public CompletedQuestData[] GetCharacterStories(StorylineIds id)
        {
            return _questsProgress.GetCompletedQuests(id);
        }

        public bool HasItem(Items item)
        {
            return _magicItemsProgress.HasItem(item);
        }

        public Sprite GetItemSprite(Items item)
        {
            // None is rejected with an error log and a null sprite.
            if (item == Items.None)
            {
                Debug.LogErrorFormat("Cant get sprite from {0}", item);
                return null;
            }

            return _configMagicItems.GetMagicItemSettings(item).ItemIcon;
        }

        public string GetStoryText(QuestIds id)
        {
            // SingleOrDefault returns null when no storyline holds the quest and throws if more
            // than one does.
            var storyline = _storylines.SingleOrDefault(s => s.Quests.Any(q => q.Id == id));

            if (storyline != null)
            {
                var quest = storyline.Quests.FirstOrDefault(p => p.Id == id);

                if (quest != null)
                {
                    // The note text is the localized string under the quest's StoryNoteLockKey. An
                    // unmatched id yields an empty string.
                    return UnityUi.Localization.Localization.Get(quest.StoryNoteLockKey);
                }
            }

            return string.Empty;
        }
    }
}
