/*
 * Builds a fresh TouchInfo list each frame from Unity's current touches. For each touch it records
 * whether it is over UI and which clickable or dragable world object lies under it. World hits
 * come from a raycast through the active camera, limited to that camera's culling mask; UI hits
 * come from the current EventSystem. The new list replaces TouchInfos as a whole and is read by
 * the controller.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using PatrolCafe.Camera;
using UnityEngine;
using UnityEngine.EventSystems;
using static UnityEngine.Physics;

namespace PatrolCafe.Input
{
    public class InputView : IView
    {
        private readonly CamerasContainer _camerasContainer;

        public List<TouchInfo> TouchInfos { get; private set; }

        private Touch[] Touches => UnityEngine.Input.touches;

        public InputView(CamerasContainer camerasContainer)
        {
            _camerasContainer = camerasContainer;
        }

        public void DoUpdate()
        {
            SetTouchInfos();
        }

        public void DoLateUpdate() { }

        private void SetTouchInfos()
        {
            List<TouchInfo> touchInfos = new List<TouchInfo>();

            foreach (Touch touch in Touches)
            {
                // Slot 0 holds an IClickable and slot 1 an IDragable; at most one is set, and both
                // are null when nothing matches.
                object[] objects = GetClickableOrDragableAtScreenPoint(touch.position);

                touchInfos.Add(new TouchInfo(
                    touch,
                    IsUiTouch(touch.position),
                    objects[0] as IClickable,
                    objects[1] as IDragable));
            }

            TouchInfos = touchInfos;
        }

        private object[] GetClickableOrDragableAtScreenPoint(Vector2 screenPoint)
        {
            PatrolCafe.Camera.ICameraController activeCameraController = _camerasContainer.ActiveCameraController;
            Ray ray = activeCameraController.ScreenPointToRay(screenPoint);

            // A float.MaxValue distance leaves the ray unbounded, and the culling mask limits hits
            // to layers the active camera renders.
            var hits = RaycastAll(ray, float.MaxValue, activeCameraController.CullingMask);

            var orderedHits = hits.OrderBy(h => h.distance);

            if (!orderedHits.Any())
                return new object[2];

            // The nearest hit carrying either interface wins. On a single collider a clickable
            // takes precedence over a dragable, and colliders with neither are passed over.
            foreach (RaycastHit hit in orderedHits)
            {
                // GetComponent searches only the collider's own GameObject, not its parents.
                var clickable = hit.collider.GetComponent<IClickable>();
                if (clickable != null)
                    return new object[] { clickable, null };

                var dragable = hit.collider.GetComponent<IDragable>();
                if (dragable != null)
                    return new object[] { null, dragable };
            }

            return new object[2];
        }

        private bool IsUiTouch(Vector2 screenPosition)
        {
            // Needs EventSystem.current to be set; any raycast result whose object has a
            // RectTransform counts as UI.
            var raycastResults = new List<RaycastResult>();

            var currentEventSystem = EventSystem.current;

            currentEventSystem.RaycastAll(
                new PointerEventData(currentEventSystem) { position = screenPosition },
                raycastResults);

            return raycastResults.Count(r => r.gameObject.GetComponent<RectTransform>() != null) > 0;
        }
    }
}
