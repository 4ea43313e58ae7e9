/*
 * Moves a camera around a fixed centre in the horizontal plane: sideways input orbits it, and
 * forward input changes its distance from the centre.
 */
using System;
using UnityEngine;

namespace PatrolCafe.Camera
{
  /// <summary>
  /// Временно не используется.
  /// Уже устарела, требует реализации методов
  /// </summary>
  public class MovableCameraCircle : IMovableCamera
  {
    private const float SensetivityX = 1f;
    private const float SensetivityZ = 0.01f;
    private readonly CameraModel _cameraModel;
    private readonly Vector3 _positionCentre;

    public MovableCameraCircle(CameraModel cameraModel, Vector3 positionCentre)
    {
      _cameraModel = cameraModel;
      _positionCentre = positionCentre;
    }

    public void LookAt(Vector3 targetPosition)
    {
      throw new NotImplementedException();
    }

    public void MoveX(float deltaX)
    {
      if (deltaX == 0)
      {
        return;
      }
      var eulerAngles = _cameraModel.Rotation.Value.eulerAngles;
      var oldY = eulerAngles.y;
      var v = _cameraModel.Position.Value - _positionCentre;
      var vector2 = new Vector2(v.x, v.z);
      var distance = Vector2.Distance(Vector2.zero, vector2);
      // The turn in degrees is deltaX divided by the horizontal radius, so the arc travelled per
      // unit of input is the same at any distance; at radius 10, a deltaX of 5 turns 0.5°.
      var currentAngleY = oldY + deltaX * SensetivityX / distance;
      // Rotated by minus the yaw change, because Rotate turns x toward z while a positive Unity
      // yaw turns z toward x, so position and heading orbit the same way.
      var toPosition = Rotate(vector2, oldY - currentAngleY);
      var offset = toPosition - vector2;
      _cameraModel.Position.Value += new Vector3(offset.x, 0, offset.y);
      _cameraModel.Rotation.Value = Quaternion.Euler(new Vector3(eulerAngles.x, currentAngleY, eulerAngles.z));
    }

    public void MoveZ(float deltaZ)
    {
      if (deltaZ == 0)
      {
        return;
      }

      var direction = _cameraModel.Position.Value - _positionCentre;
      // Normalizing before y is zeroed makes the horizontal step shrink as the camera rises above
      // the centre; a positive deltaZ moves the camera away from it.
      direction = direction / Vector3.Distance(Vector3.zero, direction);
      direction = new Vector3(direction.x, 0, direction.z);
      _cameraModel.Position.Value += direction * deltaZ * SensetivityZ;
    }

    public void MoveY(float deltaY)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Counter-clockwise 2D rotation by degrees in the (x, y) plane, fed here with x and z.
    /// </summary>
    private Vector2 Rotate(Vector2 v, float degrees)
    {
      var sin = Mathf.Sin(degrees * Mathf.Deg2Rad);
      var cos = Mathf.Cos(degrees * Mathf.Deg2Rad);

      var tx = v.x;
      var ty = v.y;
      v.x = (cos * tx) - (sin * ty);
      v.y = (sin * tx) + (cos * ty);

      return v;
    }
  }
}
