/*
 * Camera view: position, rotation and orthographic size are settable, SetActive toggles the active
 * state, and it exposes the same world, screen and viewport conversions as the controller.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Camera
{
    public interface ICameraView : IView
    {
        Vector3 Position { get; set; }
        Quaternion Rotation { get; set; }
        CameraTypes Type { get; }
        float OrthographicSize { get; set; }
        int CullingMask { get; }
        bool IsActive { get; }

        void SetActive(bool active);
        Vector3 WorldToViewportPoint(Vector3 position);
        Vector3 WorldToScreenPoint(Vector3 position);
        Vector3 ScreenToWorldPoint(Vector3 screenPoint);
        Ray ViewportPointToRay(Vector3 viewportPosition);
        Ray ScreenPointToRay(Vector3 screenPoint);
    }
}
