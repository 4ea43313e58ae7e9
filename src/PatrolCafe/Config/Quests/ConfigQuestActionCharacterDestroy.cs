/*
 * Quest action config naming the character to remove, plus the inherited position data; the setter
 * marks the config changed only when a different character is set.
 */
using PatrolCafe.Cafe;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests {
    [Display(true, "Персонаж/Убить")]
    public class ConfigQuestActionCharacterDestroy : BaseConfigQuestActionPosition
    {
        [SerializeField]
        private PatrolCafe.Chars.Characters _character;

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
    }
}
