/*
 * Exposes one serialized Unity camera through ICameraView, forwarding its transform, orthographic
 * size, culling mask, activity and coordinate conversions directly, with no per-frame work of its
 * own.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Camera
{
  public class CameraView : BaseViewMonoBehaviour, ICameraView
  {
    [SerializeField]
    private UnityEngine.Camera _camera;
    /// <summary>
    /// Inspector-set category that this view reports through Type.
    /// </summary>
    [SerializeField]
    private CameraTypes _cameraTypeType;

    public Vector3 Position
    {
      get
      {
        return _camera.transform.position;
      }
      set
      {
        _camera.transform.position = value;
      }
    }
    public Quaternion Rotation {
      get
      {
        return _camera.transform.rotation;
      }
      set
      {
        _camera.transform.rotation = value;
      }
    }

    public float OrthographicSize
    {
      get { return _camera.orthographicSize; }
      set { _camera.orthographicSize = value; }
    }

    public int CullingMask
    {
      get { return _camera.cullingMask; }
    }
    /// <summary>
    /// Reads activeSelf, the object's own flag, so it stays true while a parent object is inactive.
    /// </summary>
    public bool IsActive
    {
      get { return _camera.gameObject.activeSelf; }
    }

    public CameraTypes Type
    {
      get
      {
        return _cameraTypeType;
      }
    }

    public override void DoUpdate()
    {
      // do nothing
    }
    public override void DoLateUpdate()
    {
      // do nothing
    }

    /// <summary>
    /// Toggles both the GameObject and the Camera component, so the camera stops rendering even if
    /// the object alone is switched back on.
    /// </summary>
    public void SetActive(bool active)
    {
      _camera.gameObject.SetActive(active);
      _camera.enabled = active;
    }

    /// <summary>
    /// This and the following conversions delegate to Unity's Camera, so they use this camera's
    /// pose and projection at the moment of the call.
    /// </summary>
    public Vector3 WorldToViewportPoint(Vector3 position)
    {
      return _camera.WorldToViewportPoint(position);
    }
    public Vector3 WorldToScreenPoint(Vector3 position)
    {
      return _camera.WorldToScreenPoint(position);
    }
    public Vector3 ScreenToWorldPoint(Vector3 screenPoint)
    {
      return _camera.ScreenToWorldPoint(screenPoint);
    }

    public Ray ViewportPointToRay(Vector3 viewportPosition)
    {
      return _camera.ViewportPointToRay(viewportPosition);
    }
    public Ray ScreenPointToRay(Vector3 screenPoint)
    {
      return _camera.ScreenPointToRay(screenPoint);
    }
  }
}
