/*
 * Quest action config holding a pause duration; the setter compares floats exactly and marks a
 * change only when the value differs.
 */
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Пауза")]
    public class ConfigQuestActionWaiting : BaseConfigQuestAction
    {
        [SerializeField]
        private float _durationWaiting;

        public float DurationWaiting
        {
            get => _durationWaiting;
            set
            {
                if (_durationWaiting == value)
                    return;

                _durationWaiting = value;
                SetChanged();
            }
        }
    }
}
