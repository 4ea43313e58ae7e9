/*
 * Binds a camera view to its CameraModel. The model starts from the view's current position,
 * rotation and orthographic size. Property checkers then copy model changes to the view during
 * Updating, and each Updating also sets the view's active state from the model. The coordinate
 * conversion methods go straight to the view.
 */
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using UnityEngine;
using Zenject;


namespace PatrolCafe.Camera
{
    public class CameraControllerFactory : Factory<CameraModel, ICameraView, ICameraController>
    {
    }


    public class CameraController : BaseControllerWithPropertyCheckers<CameraModel, ICameraView>, ICameraController
    {
        public CameraController(CameraModel model, ICameraView view) : base(model, view)
        {
            // Seeding comes before the checkers are created, so the model starts at the camera's
            // placed pose and size and not at default values.
            Model.Position.Value = View.Position;
            Model.Rotation.Value = View.Rotation;
            Model.OrthographicSize.Value = View.OrthographicSize;
           
            this.CreatePropertyChecker(Model.Position, v3 => View.Position = v3, UpdateTypes.Updating);
            this.CreatePropertyChecker(Model.Rotation, q => View.Rotation = q, UpdateTypes.Updating);
            this.CreatePropertyChecker(Model.OrthographicSize, os => View.OrthographicSize = os, UpdateTypes.Updating);
        }

        public CameraTypes Type => View.Type;
        public int CullingMask => View.CullingMask;
        public CameraModel CameraModel => Model;
        
        
        protected override void Updating()
        {
            base.Updating();
            // IsActive is a plain field, not a changeable property, so it is applied to the view
            // on every update and not through a checker.
            View.SetActive(CameraModel.IsActive);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            return View.WorldToViewportPoint(position);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return View.WorldToScreenPoint(position);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screenPoint)
        {
            return View.ScreenToWorldPoint(screenPoint);
        }

        public Ray ViewportPointToRay(Vector3 viewportPosition)
        {
            return View.ViewportPointToRay(viewportPosition);
        }

        public Ray ScreenPointToRay(Vector3 screenPoint)
        {
            return View.ScreenPointToRay(screenPoint);
        }
    }
}
