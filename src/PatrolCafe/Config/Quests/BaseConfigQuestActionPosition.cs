/*
 * Base for quest action configs that place something on the level. It stores a position, a
 * rotation, a waypoint id and a flag for using the position and rotation, which defaults to true.
 * Each setter returns early on an equal value and otherwise calls SetChanged, so only real edits
 * mark the config as changed.
 */
using PatrolCafe.Cafe;
using PatrolCafe.Cafe.Tables;
using UnityEngine;

namespace PatrolCafe.Config.Quests
{
    /// <summary>
    /// Base class for quest action work with position of some object on level
    /// </summary>
    public abstract class BaseConfigQuestActionPosition : BaseConfigQuestAction
    {
        [SerializeField]
        private Vector3 _position;
        [SerializeField]
        private Quaternion _rotation;
        [SerializeField] private WaypointIds _waypointId;
        [SerializeField]
        private bool _usePositionRotation = true;

        public Vector3 Position
        {
            get => _position;
            set
            {
                if (value == _position)
                    return;

                _position = value;
                SetChanged();
            }
        }
        public Quaternion Rotation
        {
            get => _rotation;
            set
            {
                if (value == _rotation)
                    return;

                _rotation = value;
                SetChanged();
            }
        }

        /// <summary>
        /// Builds a new WayPoint from Position and Rotation on each read; WaypointId plays no part
        /// in it.
        /// </summary>
        public WayPoint WayPoint => new WayPoint(Position, Rotation);

        public bool UsePositionRotation
        {
            get => _usePositionRotation;
            set
            {
                if (value == _usePositionRotation)
                    return;

                _usePositionRotation = value;
                SetChanged();
            }
        }

        public WaypointIds WaypointId
        {
            get => _waypointId;
            set
            {
                if (value == _waypointId)
                    return;

                _waypointId = value;
                SetChanged();
            }
        }
    }
}
