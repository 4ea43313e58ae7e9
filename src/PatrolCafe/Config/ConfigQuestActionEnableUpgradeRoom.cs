/*
 * Quest action config that names the room whose upgrade the action switches on.
 */
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Config.Attributes;
using PatrolCafe.Config.Quests;
using UnityEngine;

namespace PatrolCafe.Config
{
    [Display(true, "Разблокировать апгрейд")]
    public class ConfigQuestActionEnableUpgradeRoom : BaseConfigQuestAction
    {
        [SerializeField] private RoomTypes _roomType;

        public RoomTypes RoomType
        {
            get { return _roomType; }
            // Equal values are skipped, so SetChanged fires only when the room actually changes.
            set
            {
                if (value == _roomType)
                {
                    return;
                }

                _roomType = value;
                SetChanged();
            }
        }
    }
}
