/*
 * Holds the focus state of a tutorial fader window: a viewport point, a world point, a scale and a
 * finger flag. It converts a world position to a viewport point through the currently active
 * camera.
 */
using PatrolCafe.Camera;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class TutorialFaderWindowModel : BaseWindowModel
    {
        private readonly CamerasContainer _camerasContainer;

        public TutorialFaderWindowModel(CamerasContainer camerasContainer)
        {
            _camerasContainer = camerasContainer;
            // All three properties are created with the late-update type. FocusScale starts at 1
            // so the focus keeps its size until it is set.
            FocusViewportPosition = CreateProperty<Vector2>(UpdateTypes.LateUpdated);
            FocusWorldPosition = CreateProperty<Vector3>(UpdateTypes.LateUpdated);
            FocusScale = CreateProperty(1.0f, UpdateTypes.LateUpdated);
        }

        public override bool CanBeClosedWithBack => false;
        public override bool IsClosingWithBackBlocked => true;
        public ChangableProperty<Vector2> FocusViewportPosition { get; private set; }
        public ChangableProperty<Vector3> FocusWorldPosition { get; private set; }
        public ChangableProperty<float> FocusScale { get; private set; }
        public bool ShowFinger { get; set; } = false;
        
        public void WorldToViewportPoint(Vector3 worldPosition)
        {
            // The converted point is stored, not recomputed, so a later move of the camera or
            // target needs another call.
            FocusViewportPosition.Value = _camerasContainer.ActiveCameraController.WorldToViewportPoint(worldPosition);
        }
    }
}
