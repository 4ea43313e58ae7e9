/*
 * Turns screen drag points into a value from 0 to 1 along the X span of the input collider, using
 * the kitchen camera. The controller calls ScreenPointChanged or ScreenPointStays each frame, and
 * Updated then sets Delta to the change since the last update.
 */
using DRARITEC.MVC;
using PatrolCafe.Camera;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserInputModel : OldBaseModel
    {
        private readonly ICameraController _camera;

        private float _previousValue;
        private float _value;
        private bool _isValueChanging;

        public DispenserInputModel(CamerasContainer camerasContainer, IOldController controller) : base(controller)
        {
            _camera = camerasContainer.GetCameraControllerOfType(CameraTypes.Kitchen);
        }

        public bool IsValueChanging => _isValueChanging;

        public float WorldPositionMin { get; set; }
        public float WorldPositionMax { get; set; }
        public float Delta { get; private set; }

        protected override void Updated()
        {
            base.Updated();

            // Delta is zero on any update where ScreenPointStays ran before it, since that sets
            // the previous value to the current one.
            Delta = _value - _previousValue;
            _previousValue = _value;
        }

        /// <summary>
        /// Sets new screen point in the value range
        /// </summary>
        public void ScreenPointChanged(Vector2 screenPoint)
        {
            var worldPoint = _camera.ScreenToWorldPoint(screenPoint);
            var clampedX = Mathf.Clamp(worldPoint.x, WorldPositionMin, WorldPositionMax);

            // With bounds from -2 to 2, a world x of 1 gives 0.75; an x of 5 is clamped to 2 and
            // gives 1.
            _value = (clampedX - WorldPositionMin) / (WorldPositionMax - WorldPositionMin);

            if (!_isValueChanging)
            {
                // On the first point of a drag the previous value matches the new one, so the drag
                // starts with a zero Delta.
                _previousValue = _value;
            }

            _isValueChanging = true;
        }

        public void ScreenPointStays()
        {
            _isValueChanging = false;
            _previousValue = _value;
        }
    }
}
