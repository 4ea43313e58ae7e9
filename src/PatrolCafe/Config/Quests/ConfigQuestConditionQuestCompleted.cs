/*
 * Quest condition referring to another quest by id; changing the id to a different value calls
 * SetChanged, while reassigning the same id does not.
 */
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Выполнение квеста")]
    public class ConfigQuestConditionQuestCompleted : BaseConfigQuestCondition
    {
        [SerializeField]
        private QuestIds _questId;
        
        public QuestIds QuestId
        {
            get { return _questId; }
            set
            {
                if (value == _questId)
                    return;

                _questId = value;
                SetChanged();
            }
        }
    }
}
