/*
 * Turns the movable camera toward a target chosen by the config's MoveType: a waypoint by id, the
 * first guest, the guest character, or a plot character by id. Start looks up the waypoint only in
 * Waypoint mode. Update issues one LookAt and marks the action complete on its first call, whether
 * or not a target was found. A missing waypoint completes the action already in Start. Missing
 * targets are logged as errors and nothing is thrown.
 */
using System.Linq;
using PatrolCafe.Camera;
using PatrolCafe.Cafe;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Chars;
using PatrolCafe.Config.Quests;
using UnityEngine;

namespace PatrolCafe.Quests
{
    public class QuestActionCameraMove : BaseQuestAction<ConfigQuestActionCameraMove>
    {
        private readonly WayPointsContainer _wayPointsContainer;
        private readonly IMovableCamera _movableCamera;
        private readonly IGuestsModel _guestsModel;
        private readonly PlotCharacterProvider _plotCharacterProvider;

        /// <summary>
        /// Set only in Start and only in Waypoint mode. It stays null in other modes and when the
        /// lookup fails, which is why Update checks it before use.
        /// </summary>
        private WayPoint _targetWaypoint;

        public QuestActionCameraMove( BaseConfigQuestAction configQuestAction, WayPointsContainer wayPointsContainer, CamerasContainer camerasContainer, IGuestsModel guestsModel, PlotCharacterProvider plotCharacterProvider) : base(configQuestAction)
        {
            _guestsModel = guestsModel;
            _wayPointsContainer = wayPointsContainer;
            _movableCamera = camerasContainer.MovableCamera;
            _plotCharacterProvider = plotCharacterProvider;
        }

        public override bool IsCompleted { get; protected set; }

        public override void Start()
        {
            if (ConfigQuestAction.MoveType != CameraMoveToTypes.Waypoint)
                return;
            
            _targetWaypoint = _wayPointsContainer.GetWayPoint(ConfigQuestAction.TargetWaypointId);

            // A found waypoint leaves the action running so that the next Update aims at it. A
            // missing one is logged and completes the action at once.
            if (_targetWaypoint != null) 
                return;
            Debug.LogError("Can't find specifyed waypoint! Waypoint id is: " + ConfigQuestAction.TargetWaypointId);
            IsCompleted = true;
        }

        public override void Update()
        {
            switch (ConfigQuestAction.MoveType)
            {
                case CameraMoveToTypes.Waypoint:
                    if (_targetWaypoint != null)
                        _movableCamera.LookAt(_targetWaypoint.Position);
                    break;
                case CameraMoveToTypes.Guest:
                case CameraMoveToTypes.Character:
                    HandleGuests();
                    break;
                case CameraMoveToTypes.PlotCharacters:
                    HandlePlotCharacter();
                    break;
                case CameraMoveToTypes.None:
                    Debug.LogError("None specifyed camera target position at CameraMoveAction!");
                    break;
            }

            // Reached for every MoveType, including None and any missing target, so the action
            // finishes after a single Update.
            IsCompleted = true;
        }

        public override void LateUpdate()
        {
        }

        private void HandleGuests()
        {
            // Guest takes the first entry of Guests, while Character takes the guest character, so
            // the two modes can aim at different guests.
            IGuest guest = ConfigQuestAction.MoveType == CameraMoveToTypes.Guest
                ? _guestsModel.Guests.FirstOrDefault()
                : _guestsModel.GuestCharacter;

            if (guest == null)
            {
                Debug.LogError($"Can't find {ConfigQuestAction.MoveType}!");
                return;
            }

            _movableCamera.LookAt(guest.Position);
        }

        /// <summary>
        /// Looks up the plot character by the configured CharacterId. A null result is logged and
        /// the camera is left where it is.
        /// </summary>
        private void HandlePlotCharacter()
        {
            IMoveableModel plotCharacter =
                _plotCharacterProvider.GetPlotCharacter(ConfigQuestAction.CharacterId);

            if (plotCharacter == null)
            {
                Debug.LogError($"Can't find plot character: {ConfigQuestAction.CharacterId}!");
                return;
            }

            _movableCamera.LookAt(plotCharacter.Position);
        }
    }
}
