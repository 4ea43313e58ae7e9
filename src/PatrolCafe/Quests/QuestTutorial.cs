/*
 * Tutorial quest that starts the actions listed in its config and counts as completed once all of
 * them are done, or at once if the list is empty.
 */
using PatrolCafe.Config.Quests;

namespace PatrolCafe.Quests
{
    public class QuestTutorial : BaseQuest<ConfigQuestTutorial>
    {
        public QuestTutorial(BaseConfigQuest config, QuestActionFactory questActionFactory, QuestIngredientChances questIngredientChances) 
            : base(config, questActionFactory, questIngredientChances)
        {
        }

        public override void LateUpdate()
        {
            base.LateUpdate();
            
            if (IsCompleted)
                return;

            // Once set, the early return above keeps it true even if the action state later
            // changes.
            IsCompleted = AreAllActionsCompleted;
        }

        public override void Start()
        {
            base.Start();

            if (ConfigQuest.Actions.Count == 0)
            {
                IsCompleted = true;
            }
            else
            {
                StartActions(ConfigQuest.Actions);
            }
        }
    }
}
