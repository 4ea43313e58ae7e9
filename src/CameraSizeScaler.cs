/*
 * Sets an orthographic camera's size once, at Awake, from a designer curve keyed by the screen's
 * width-to-height ratio.
 */
using UnityEngine;

public class CameraSizeScaler : MonoBehaviour
{
    [Tooltip("Анимационная кривая размера для 2д камеры. По х - соотношение сторон экрана (ш/в). По у - размер камеры (orthographicSize).")]
    [SerializeField]
    private AnimationCurve _curve;

    private void Awake()
    {
        var cameraComponent = GetComponent<Camera>();
        if (cameraComponent == null)
        {
            Debug.LogError("Can't set size for camera. There is no camera on this GameObject.");
            return;
        }
        // Both sides are cast to float so integer division can't truncate the ratio; a 1080x1920
        // portrait screen gives 0.5625.
        var ratio = (float)Screen.width / (float)Screen.height;
        // orthographicSize в 2 раза меньше высоты камеры
        cameraComponent.orthographicSize = _curve.Evaluate(ratio);
    }
}
