/*
 * Camera controller contract: its type, model and culling mask, plus conversions between world,
 * viewport and screen points, and viewport or screen rays.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Camera
{
    public interface ICameraController : IController
    {
        CameraTypes Type { get; }

        CameraModel CameraModel { get; }
        int CullingMask { get; }

        Vector3 WorldToViewportPoint(Vector3 position);
        Vector3 WorldToScreenPoint(Vector3 position);

        Vector3 ScreenToWorldPoint(Vector3 screenPoint);

        Ray ViewportPointToRay(Vector3 viewportPosition);
        Ray ScreenPointToRay(Vector3 screenPoint);
    }
}
