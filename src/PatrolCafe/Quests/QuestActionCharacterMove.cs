/*
 * Quest action that sends a plot character to one waypoint and completes when its movement ends.
 * It can also keep the camera on the character during each Update.
 */
using PatrolCafe.Cafe;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Camera;
using PatrolCafe.Chars;
using PatrolCafe.Config.Quests;
using UnityEngine;

namespace PatrolCafe.Quests
{
    public class QuestActionCharacterMove : BaseQuestAction<ConfigQuestActionCharacterMove>
    {
        private readonly IMovableCamera         _movableCamera;
        private readonly PlotCharacterProvider  _plotCharacterContainer;
        private readonly WayPointsContainer     _wayPointsContainer;

        private IMoveableModel _characterModel;

        public QuestActionCharacterMove( BaseConfigQuestAction config, PlotCharacterProvider plotCharacterContainer, WayPointsContainer wayPointsContainer, CamerasContainer camerasContainer):
            base( config )
        {
            _plotCharacterContainer = plotCharacterContainer;
            _wayPointsContainer     = wayPointsContainer;
            _movableCamera          = camerasContainer.MovableCamera;
        }

        public override bool IsCompleted { get; protected set; }

        public override void Start()
        {
            _characterModel = _plotCharacterContainer.GetPlotCharacter( ConfigQuestAction.Character );

            // The single-element array makes the waypoint from the config or the container the
            // whole route.
            if( ConfigQuestAction.UsePositionRotation )
            {
                _characterModel.SetWayPoints( new [] { ConfigQuestAction.WayPoint } ); 
            }
            else
            {
                var wayPoint = _wayPointsContainer.GetWayPoint( ConfigQuestAction.WaypointId );
                _characterModel.SetWayPoints( new [] { wayPoint } );
            }
        }

        /// <summary>
        /// Before Start the model is null, so nothing happens. Once IsMoveComplete is true, the
        /// action completes and drops the model, which also stops the camera follow on later calls.
        /// For example, a move that finishes in its fifth Update sets IsCompleted then, and the
        /// sixth call does nothing.
        /// </summary>
        public override void Update()
        {
            if( ConfigQuestAction.IsCameraFollowing && _characterModel != null )
            {
                _movableCamera.LookAt( _characterModel.Position );
            }

            if( _characterModel == null || !_characterModel.IsMoveComplete )
            {
                return;
            }

            IsCompleted     = true;
            _characterModel = null;
        }

        public override void LateUpdate()
        {

        }
    }
}
