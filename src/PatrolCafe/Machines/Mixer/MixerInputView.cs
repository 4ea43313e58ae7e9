/*
 * Input surface for the mixer. Drag start and drag both record the screen position in a
 * change-tracked property, and the collider's world x bounds set the range the input model maps
 * onto.
 */
using UnityEngine;

using PatrolCafe.Input;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;

namespace PatrolCafe.Machines.Mixer {
	public class MixerInputView : BaseViewMonoBehaviourWithProperties, IDragable {
		[SerializeField] Collider _collider;

		public float WorldPositionMin => _collider.bounds.min.x;
		public float WorldPositionMax => _collider.bounds.max.x;

		public ChangableProperty<Vector2> DragPosition { get; private set; }

		void Awake() {
			DragPosition = CreateProperty<Vector2>(UpdateTypes.LateUpdating);
		}

		public void StartDrag(Vector2 screenPosition) {
			DragPosition.Value = screenPosition;
		}

		public void Drag(Vector2 screenPosition) {
			DragPosition.Value = screenPosition;
		}

		public void EndDrag(Vector2 screenPosition) {
		}
	}
}
