/*
 * Quest condition pairing a room type with an integer upgrade level, each with a setter that flags
 * a change only when its value differs.
 */
using System;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Уровень грейда комнаты")]
    public class ConfigQuestConditionRoomUpgradeLevelAchive : BaseConfigQuestCondition
    {
        [SerializeField]
        private RoomTypes _room;

        [SerializeField]
        private Int32 _upgradeLevel;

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

        /// <summary>
        /// Any Int32 is stored as given, including zero and negative levels; no range is enforced
        /// here.
        /// </summary>
        public Int32 UpgradeLevel
        {
            get { return _upgradeLevel; }
            set
            {
                if (value == _upgradeLevel)
                    return;

                _upgradeLevel = value;
                SetChanged();
            }
        }
    }
}
