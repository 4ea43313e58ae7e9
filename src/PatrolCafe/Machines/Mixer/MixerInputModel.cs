/*
 * Turns a drag's screen point, via the kitchen camera, into a value from -1 to 1 across the input
 * collider's x range, and exposes the change since the last update as Delta.
 */
using UnityEngine;

using PatrolCafe.Camera;
using DRARITEC.MVC;

namespace PatrolCafe.Machines.Mixer {
	public class MixerInputModel : OldBaseModel {
		readonly ICameraController _camera;

		float _previousValue;
		float _value;
		bool _isValueChanging;

		public MixerInputModel(CamerasContainer camerasContainer, IOldController controller) : base(controller) {
			_camera = camerasContainer.GetCameraControllerOfType(PatrolCafe.Camera.CameraTypes.Kitchen);
		}

		public bool IsValueChanged => _isValueChanging;

		public float WorldPositionMin { get; set; }
		public float WorldPositionMax { get; set; }

		public float Delta { get; private set; }

		protected override void Updated () {
			base.Updated ();

			Delta = _value - _previousValue;
			_previousValue = _value;
		}

		public void ScreenPointChanged(Vector2 screenPoint) {
			var worldPoint = _camera.ScreenToWorldPoint(screenPoint);
			var clampedWorldX = Mathf.Clamp(worldPoint.x, WorldPositionMin, WorldPositionMax); 
			// Example: with min 0 and max 4, a world x of 3 gives 3/4*2-1 = 0.5. An x outside the
			// range is clamped first, so the value stays within [-1, 1].
			_value = ((clampedWorldX - WorldPositionMin) / (WorldPositionMax - WorldPositionMin)) * 2f - 1f;

			// The first point of a drag also becomes the previous value, so starting a drag causes
			// no jump in Delta.
			if(!_isValueChanging)
				_previousValue = _value;
			_isValueChanging = true;				
		}

		public void ScreenPointStays() {
			_isValueChanging = false;
			_previousValue = _value;
		}
	}
}
