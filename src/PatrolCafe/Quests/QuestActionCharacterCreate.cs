/*
 * Quest action that spawns a plot character at a waypoint, optionally points the camera there, and
 * completes on the first Update after Start.
 */
using PatrolCafe.Cafe;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Camera;
using PatrolCafe.Chars;
using PatrolCafe.Config.Quests;

namespace PatrolCafe.Quests
{
    public class QuestActionCharacterCreate : BaseQuestAction<ConfigQuestActionCharacterCreate>
    {
        private readonly IMovableCamera         _movableCamera;
        private readonly PlotCharacterProvider  _plotCharacterContainer;
        private readonly WayPointsContainer     _wayPointsContainer;

        private bool _started;

        public QuestActionCharacterCreate( BaseConfigQuestAction config, PlotCharacterProvider plotCharacterContainer, WayPointsContainer wayPointsContainer, CamerasContainer camerasContainer):
            base( config )
        {
            _plotCharacterContainer = plotCharacterContainer;
            _wayPointsContainer     = wayPointsContainer;
            _movableCamera          = camerasContainer.MovableCamera;
        }

        public override bool IsCompleted { get; protected set; }

        public override void Start()
        {
            WayPoint wayPoint;

            // Depending on the config flag, the waypoint comes either straight from the config or
            // from the container by id.
            if( ConfigQuestAction.UsePositionRotation )
            {
                wayPoint = ConfigQuestAction.WayPoint;
            }
            else
            {
                wayPoint = _wayPointsContainer.GetWayPoint( ConfigQuestAction.WaypointId );
            }

            _plotCharacterContainer.SpawnPlotCharacter( ConfigQuestAction.Character, wayPoint );

            // The camera looks at the spawn point once; it does not follow the character
            // afterwards.
            if( ConfigQuestAction.IsCameraFollowing )
            {
                _movableCamera.LookAt( wayPoint.Position );
            }

            _started = true;
        }

        /// <summary>
        /// Completion is delayed by one Update. Before Start nothing happens; the first call after
        /// Start sets IsCompleted, and later calls do nothing.
        /// </summary>
        public override void Update()
        {
            if( !_started || IsCompleted )
            {
                return;
            }

            IsCompleted = true;
        }

        public override void LateUpdate()
        {

        }
    }
}
