/*
 * Quest condition naming one room type; the setter calls SetChanged only when the room type
 * actually differs from the stored one.
 */
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Доступность комнаты")]
    public class ConfigQuestConditionRoomAvailable : BaseConfigQuestCondition
    {
        [SerializeField]
        private RoomTypes _room;
        
        public RoomTypes Room
        {
            get { return _room; }
            set
            {
                if (value == _room)
                    return;

                _room = value;
                SetChanged();
            }
        }
    }
}
