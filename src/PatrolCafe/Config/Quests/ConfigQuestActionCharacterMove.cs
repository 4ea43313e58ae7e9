/*
 * Quest action config that moves a character using the inherited position, rotation and waypoint
 * settings, with a flag for the camera following it. The setters skip equal values, so SetChanged
 * fires only on real edits.
 */
using PatrolCafe.Cafe;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests {
    [Display(true, "Персонаж/Передвинуть")]
    public class ConfigQuestActionCharacterMove : BaseConfigQuestActionPosition
    {
        [SerializeField]
        private PatrolCafe.Chars.Characters _character;
        [SerializeField]
        private bool _isCameraFollowing;

        public PatrolCafe.Chars.Characters Character
        {
            get => _character;
            set
            {
                if(value == _character)
                    return;
                _character = value;
                SetChanged();
            }
        }

        public bool IsCameraFollowing
        {
            get => _isCameraFollowing;
            set
            {
                if(value == _isCameraFollowing)
                    return;
                _isCameraFollowing = value;
                SetChanged();
            }
        }
    }
}
