/*
 * Quest action config that names the room whose unlocking the action enables.
 */
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Config.Attributes;
using PatrolCafe.Config.Quests;
using UnityEngine;

namespace PatrolCafe.Config
{
    [Display(true, "Активировать разблокировку")]
    public class ConfigQuestActionUnlockEnableRoom : BaseConfigQuestAction
    {
        [SerializeField] private RoomTypes _roomType;

        public RoomTypes RoomType
        {
            get { return _roomType; }
            // Assigning the current room is a no-op, so SetChanged fires only on a real change.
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
