/*
 * Drag target for the dispenser input. StartDrag and Drag both write the screen position into
 * DragPosition, and EndDrag writes nothing, so the controller treats the end of a drag as the
 * point staying.
 */
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Input;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserInputView : BaseViewMonoBehaviourWithProperties, IDragable
    {
        [SerializeField] private Collider _collider;

        /// <summary>
        /// World-space X bounds of the collider that the model maps onto the range 0 to 1.
        /// </summary>
        public float WorldPositionMin => _collider.bounds.min.x;
        public float WorldPositionMax => _collider.bounds.max.x;
        public ChangableProperty<Vector2> DragPosition { get; private set; }

        private void Awake()
        {
            // Created in Awake, so DragPosition exists only once the view has awoken.
            DragPosition = CreateProperty<Vector2>(UpdateTypes.LateUpdating);
        }

        #region IDragable implementation

        public void StartDrag(Vector2 screenPosition)
        {
            DragPosition.Value = screenPosition;
        }

        public void Drag(Vector2 screenPosition)
        {
            DragPosition.Value = screenPosition;
        }

        public void EndDrag(Vector2 screenPosition)
        {
        }

        #endregion
    }
}
