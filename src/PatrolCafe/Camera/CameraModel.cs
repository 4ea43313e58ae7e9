/*
 * CameraModel holds camera state for CameraController. Position, rotation and orthographic size
 * are changeable properties checked during Updating. The active flag is a plain bool set through
 * SetActive and read by the controller on each update.
 */
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using UnityEngine;
using Zenject;


namespace PatrolCafe.Camera
{
    public class CameraModelFactory : Factory<CameraModel>
    {
        
    }


    public class CameraModel : BaseModelWithProperties
    {
        public ChangableProperty<Vector3> Position { get; private set; }
        public ChangableProperty<float> OrthographicSize { get; private set; }
        public ChangableProperty<Quaternion> Rotation { get; private set; }

        public bool IsActive { get; private set; }
        
        
        
        public CameraModel()
        {
            Position = this.CreateProperty<Vector3>(UpdateTypes.Updating);
            Rotation = this.CreateProperty<Quaternion>(UpdateTypes.Updating);
            OrthographicSize = this.CreateProperty<float>(UpdateTypes.Updating);
        }

        public void SetActive(bool active)
        {
            IsActive = active;
        }
    }
}
