/*
 * A camera that can look at a point and shift along each axis by a delta.
 */
using UnityEngine;

namespace PatrolCafe.Camera
{
    public interface IMovableCamera
    {
        void LookAt(Vector3 targetPosition);
        void MoveX(float deltaX);
        void MoveZ(float deltaZ);
        void MoveY(float deltaY);
    }
}
