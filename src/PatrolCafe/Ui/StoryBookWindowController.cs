/*
 * Fills the story book window and keeps its notes in step with the chosen character tab. The
 * constructor initializes every item slot and character tab once. Each update compares the view's
 * selected tab with the model's. On a change, it rebuilds the note list from that storyline's
 * completed quests, sorted by day.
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
    public class StoryBookWindowController : BaseWindowController<StoryBookWindowModel, StoryBookWindowView>
    {
        public StoryBookWindowController(StoryBookWindowModel model, StoryBookWindowView view)
            : base(model, view)
        {
            InitializeView();
        }

        protected override void Updating()
        {
            base.Updating();
            CheckTabSelected();
        }

        private void InitializeView()
        {
            foreach (var item in ((Items[]) System.Enum.GetValues(typeof(Items))).Where(p => p != Items.None))
            {
                View.InitItems(item, Model.HasItem(item));
            }

            foreach (var storylineIds in ((StorylineIds[]) System.Enum.GetValues(typeof(StorylineIds))).Where(p => p != StorylineIds.None))
            {
                // Tutorial has no tab of its own. Its entry initializes the Main tab with Main's
                // data instead, so Main reaches InitCharacters twice with the same arguments.
                if (storylineIds == StorylineIds.Tutorial)
                {
                    View.InitCharacters(StorylineIds.Main, Model.IsCharacterEnable(StorylineIds.Main), Model.IsStorylineComplete(StorylineIds.Main));
                }
                else
                {
                    View.InitCharacters(storylineIds, Model.IsCharacterEnable(storylineIds), Model.IsStorylineComplete(storylineIds));
                }
            }
        }

        private void CheckTabSelected()
        {
            if (View.CharacterSelected == Model.CurrentSelection)
            {
                return;
            }

            Model.CurrentSelection = View.CharacterSelected;
            var data = Model.GetCharacterStories(Model.CurrentSelection).ToList();

            if (Model.CurrentSelection == StorylineIds.Main)
            {
                // Main's notes include Tutorial's completed quests, matching how the model counts
                // Main as complete.
                data.AddRange(Model.GetCharacterStories(StorylineIds.Tutorial));
            }

            View.ClearNotes();
            View.SetSelection();

            // Example: Main quests on days 3 and 1 plus a Tutorial quest on day 2 give notes in
            // the day order 1, 2, 3.
            foreach (var item in data.OrderBy(p => p.Day))
            {
                View.ShowNote(item.Day, Model.GetStoryText(item.QuestId), Model.GetItemSprite(item.Item));
            }
        }
    }
}
