/*
 * Quest action config with one flag for turning the camera on or off; the setter calls SetChanged
 * only when the value actually changes.
 */
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Камера/Включение-Отключение")]

    public class ConfigQuestActionCameraSetActive : BaseConfigQuestAction
    {
        [SerializeField]
        private bool _active;

        public bool Active
        {
            get => _active;
            set
            {
                if(_active == value)
                    return;
                _active = value;
                SetChanged();
            }
        }
    }
}
