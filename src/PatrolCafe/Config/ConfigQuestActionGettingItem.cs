/*
 * Quest action config that names one Items value and carries a Display attribute; the setter calls
 * SetChanged only when the item differs from the current one.
 */
using PatrolCafe.Cafe.Items;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config
{
    [Display(true, "Получение предмета")]
    public class ConfigQuestActionGettingItem : Quests.BaseConfigQuestAction
    {
        [SerializeField]
        private Items _item;

        #region public

        public Items Item
        {
            get { return _item; }
            set
            {
                // An equal value returns early, so the changed flag keeps its current state.
                if (value == _item)
                {
                    return;
                }

                _item = value;
                SetChanged();
            }
        }

        #endregion
    }
}
