/*
 * Keeps a perspective camera's horizontal field of view equal to what the default vertical angle
 * gives at the reference aspect, so narrower screens get a taller vertical angle, capped at the
 * maximum.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class FOVController : MonoBehaviour
{
    private Camera _cam = default(Camera);

    [SerializeField]
    float _maxVFOV = 58f;
    [SerializeField]
    float _defaultVFOV = 55f;
    [SerializeField]
    float _defaultAspectRatio = 0.6666667f;

    void Start()
    {
        _cam = GetComponent<Camera>();
        // With the defaults, 55° at aspect 0.6667 gives a horizontal angle of about 38.3°; a
        // 0.5625 screen then needs about 63.3° vertically and is capped to 58.
        var defaultHFOV = GetDefaultHFOV(_defaultVFOV, _defaultAspectRatio);
        var vFOV = GetVFOV(_cam, defaultHFOV);
        _cam.fieldOfView = Mathf.Min(_maxVFOV, vFOV);
    }
    float GetDefaultHFOV(float vfov, float aspectRatio)
    {
        float tan = Mathf.Deg2Rad * vfov;
        float vTan = Mathf.Tan(tan * 0.5f);
        float hTan = vTan * aspectRatio;
        float arc = Mathf.Atan(hTan) * 2f;
        return arc * Mathf.Rad2Deg;
    }

    float GetVFOV(Camera cam, float hfov)
    {
        float aspectRatio = cam.aspect;
        float tan = Mathf.Deg2Rad * hfov;
        float hTan = Mathf.Tan(tan * 0.5f);
        float vTan = hTan / aspectRatio;
        float arc = Mathf.Atan(vTan) * 2f;
        return arc * Mathf.Rad2Deg;
    }

}
