/*
 * Coordinates all room model-view pairs. The constructor shows each room's saved upgrade level
 * without effects. On every update, each pair exchanges data: the view receives the cafe camera
 * position and unlock state, and the model receives the bubble position and clicks. When a model
 * reports a new upgrade level, the movable camera is pointed at that room and the view plays the
 * upgrade effect. Updated also refreshes whether any room can be unlocked or upgraded.
 */
using DRARITEC.MVC;
using PatrolCafe.Camera;
using PatrolCafe.PlayerProgress;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Cafe.Rooms
{
    public class RoomsController : BaseMultipleController<IRoomModel, IRoomView>
    {
        private readonly CameraModel _cameraCafe;
        private readonly IRoomsProgress _roomsProgress;
        private readonly IMovableCamera _movableCamera;

        public RoomsController(IEnumerable<ModelView<IRoomModel, IRoomView>> modelsViews, CamerasContainer camerasContainer, IRoomsProgress roomsProgress)
            : base(modelsViews)
        {
            _cameraCafe = camerasContainer.GetCameraModelOfType(CameraTypes.Cafe);
            _movableCamera = camerasContainer.MovableCamera;
            _roomsProgress = roomsProgress;

            foreach (var modelView in modelsViews)
            {
                modelView.View.SetUpgradeLevel(modelView.Model.UpgradeLevel, false);
            }

            HasUpgradeEnableRoom = _roomsProgress.IsAnyUpgradeAvailable();
        }

        public bool HasUnlockEnableRoom { get; private set; }
        public bool HasUpgradeEnableRoom { get; private set; }

        protected override void Updated()
        {
            base.Updated();
            CheckUnlockEnableRooms();
            UpdateUpgradeEnableRoomState();
            UpdateUnlockEnableRoomState();
        }

        protected override void UpdatingModelView(IRoomModel model, IRoomView view)
        {
            base.UpdatingModelView(model, view);

            SetViewCameraCafePosition(view);
            view.SetIsReadyToUnlockState(model.IsReadyToUnlock);
            model.SetMarkPosition(view.UnlockUnpgradeBubblePosition);

            // A bubble click asks the model to open the unlock window; the model itself prevents
            // duplicate windows.
            if (view.IsUnlockButtonClicked)
            {
                model.ShowUnlockWindow();
            }

            if (model.IsReadyToUpgrade)
            {
                _movableCamera.LookAt(view.RoomPosition);
                view.SetUpgradeLevel(model.UpgradeLevel, true);
            }
        }

        /// <summary>
        /// Returns the first model of the given type, or logs an error and returns null when none
        /// matches.
        /// </summary>
        public IRoomModel GetRoom(RoomTypes room)
        {
            var roomView = ModelsViews.FirstOrDefault(p => p.Model.Type == room)?.Model;

            if (roomView == null)
            {
                Debug.LogErrorFormat("The room {0} does not exist", room);
            }
            return roomView;
        }

        private void UpdateUpgradeEnableRoomState()
        {
            HasUpgradeEnableRoom = _roomsProgress.IsAnyUpgradeAvailable();
        }

        private void UpdateUnlockEnableRoomState()
        {
            // True when at least one room model reports that it is ready to unlock.
            HasUnlockEnableRoom = ModelsViews.FirstOrDefault(p => p.Model.IsReadyToUnlock) != null;
        }

        private void SetViewCameraCafePosition(IRoomView view)
        {
            // While the cafe camera is inactive, the view keeps the last position it received.
            if (!_cameraCafe.IsActive)
            {
                return;
            }

            view.CameraPosition = _cameraCafe.Position.Value;
        }
        
        private void CheckUnlockEnableRooms()
        {
            HasUnlockEnableRoom = ModelsViews.FirstOrDefault(p => p.Model.IsReadyToUpgrade) != null;
        }
    }
}
