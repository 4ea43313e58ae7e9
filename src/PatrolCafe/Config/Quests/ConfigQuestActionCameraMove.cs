/*
 * Quest action config for moving the camera, holding a move type, a target waypoint id and a
 * character id. Each setter skips equal values and calls SetChanged only on a real change.
 */
using PatrolCafe.Cafe;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config.Attributes;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    [Display(true, "Камера/Перемещение")]

    public class ConfigQuestActionCameraMove : BaseConfigQuestAction
    {
        [SerializeField]
        private CameraMoveToTypes _moveType;
        [SerializeField]
        private WaypointIds _targetWaypointId;
        /// <summary>
        /// Unity serializes by field name, so renaming this field would drop values already saved.
        /// </summary>
        [SerializeField]
        private PatrolCafe.Chars.Characters _characerId;

        public CameraMoveToTypes MoveType
        {
            get => _moveType;
            set
            {
                if(_moveType == value)
                    return;
                _moveType = value;
                SetChanged();
            }
        }

        public WaypointIds TargetWaypointId
        {
            get => _targetWaypointId;
            set
            {
                if(_targetWaypointId == value)
                    return;
                _targetWaypointId = value;
                SetChanged();
            }
        }
        
        public PatrolCafe.Chars.Characters CharacterId
        {
            get => _characerId;
            set
            {
                if(_characerId == value)
                    return;
                _characerId = value;
                SetChanged();
            }
        }
    }
}
