/*
 * Pans and zooms a camera whose allowed X and Z range is interpolated by height between a bottom
 * and a top rectangle. Every pan goes through SetX or SetZ, which clamp to the range for the
 * current _relativeY. A height change also shifts the camera along world Z and slides the Z range
 * by the accumulated _offcetZ.
 */
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Camera
{
  public class MovableCameraStraight : IMovableCamera
  {
    private readonly CameraModel _cameraModel;
    private readonly CameraController _cameraController;
    private readonly ConfigCamera _config;
    private float _offcetZ;

    private float _relativeY;

    public MovableCameraStraight(CameraController cameraController, ConfigCamera config)
    {
      _cameraController = cameraController;
      _cameraModel = _cameraController.CameraModel;
      _config = config;

      // The height fraction is read from the starting position, so the model must already hold it.
      SetRelativeY();
    }

    private Vector3 CurrentPosition
    {
      get { return _cameraModel.Position.Value; }
    }

    public void LookAt(Vector3 targetPosition)
    {
      // The centre-screen ray, scaled so its vertical part spans the height gap, ends at the
      // target's height; a camera at y 10 looking along (0, -0.707, 0.707) toward y 0 gets an
      // offset of (0, -10, 10).
      var cameraDirection = _cameraController.ViewportPointToRay(new Vector3(0.5f, 0.5f)).direction;
      var deltaHeight = _cameraModel.Position.Value.y - targetPosition.y;
      var newPositionRelativeClickPos = cameraDirection * Mathf.Abs((deltaHeight / cameraDirection.y));
      var newPositionApproximatelyClickPos = _cameraModel.Position.Value + newPositionRelativeClickPos;
      Debug.DrawLine(_cameraModel.Position.Value, newPositionApproximatelyClickPos);
      var cursorToClickPosOffset = targetPosition - newPositionApproximatelyClickPos;
      var newPosition = _cameraModel.Position.Value + new Vector3(cursorToClickPosOffset.x, 0, cursorToClickPosOffset.z);
      SetX(newPosition.x);
      SetZ(newPosition.z);
    }

    public void MoveX(float deltaX)
    {
      // Subtracting means positive input moves the camera toward negative X.
      var xValue = CurrentPosition.x - deltaX * _config.SensetivityX;
      SetX(xValue);
    }
    public void MoveZ(float deltaZ)
    {
      var zValue = CurrentPosition.z - deltaZ * _config.SensetivityZ;
      SetZ(zValue);
    }

    public void MoveY(float deltaY)
    {
      var yValue = CurrentPosition.y + deltaY * _config.SensetivityY;
      yValue = Mathf.Clamp(yValue, _config.PositionMinMaxY.x, _config.PositionMinMaxY.y);
      // Uses the change that remains after clamping, so no Z shift happens once a height limit is
      // reached.
      var deltaYValue = yValue - CurrentPosition.y;
      _cameraModel.Position.Value = new Vector3(CurrentPosition.x, yValue, CurrentPosition.z);

      var cameraXCanle = _cameraModel.Rotation.Value.eulerAngles.x;
      // tan(90 - pitch) times dy equals dy / tan(pitch); at a 45° pitch, Z moves as far as Y did.
      var zOffcet = Mathf.Tan((90 - cameraXCanle) * Mathf.Deg2Rad) * deltaYValue;
      _cameraModel.Position.Value += Vector3.forward * zOffcet;
      _offcetZ += zOffcet;

      SetRelativeY();
      // пересчет параметров камеры после смены высоты
      MoveX(0);
      MoveZ(0);
    }

    private void SetX(float x)
    {
      var minX = Mathf.Lerp(_config.PositionMinMaxBottomX.x, _config.PositionMinMaxTopX.x, _relativeY);
      var maxX = Mathf.Lerp(_config.PositionMinMaxBottomX.y, _config.PositionMinMaxTopX.y, _relativeY);

      x = Mathf.Clamp(x, minX, maxX);
      _cameraModel.Position.Value = new Vector3(x, CurrentPosition.y, CurrentPosition.z);
    }
    private void SetZ(float z)
    {
      var minZ = Mathf.Lerp(_config.PositionMinMaxBottomZ.x, _config.PositionMinMaxTopZ.x, _relativeY) + _offcetZ;
      var maxZ = Mathf.Lerp(_config.PositionMinMaxBottomZ.y, _config.PositionMinMaxTopZ.y, _relativeY) + _offcetZ;
      z = Mathf.Clamp(z, minZ, maxZ);
      _cameraModel.Position.Value = new Vector3(CurrentPosition.x, CurrentPosition.y, z);
    }

    /// <summary>
    /// 0 at the minimum height and 1 at the maximum; with a range of 10 to 30, y 15 gives 0.25, and
    /// bottom X limits (-5, 5) with top limits (-10, 10) then clamp X to ±6.25.
    /// </summary>
    private void SetRelativeY()
    {
      _relativeY = (CurrentPosition.y - _config.PositionMinMaxY.x)/
                   (_config.PositionMinMaxY.y - _config.PositionMinMaxY.x);
    }

  }
}
