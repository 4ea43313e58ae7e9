/*
 * Quest action config that names one Girls value and carries a Display attribute; the setter calls
 * SetChanged only when the girl differs from the current one.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config
{
    [Display(true, "Разблокировка девочек")]
    public class ConfigQuestActionGirlsActivator : Quests.BaseConfigQuestAction
    {
        [SerializeField]
        private Girls _girl;

        #region public

        public Girls Girl
        {
            get { return _girl; }
            set
            {
                // An equal value returns early, so the changed flag keeps its current state.
                if (value == _girl)
                {
                    return;
                }

                _girl = value;
                SetChanged();
            }
        }

        #endregion
    }
}
