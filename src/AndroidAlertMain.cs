/*
 * Shows native Android alert dialogs by calling static Java methods on an alert class with the
 * title, message, button labels and the current Unity activity. It exposes one C# event per button
 * kind, and private handlers raise those events. Access goes through Instance, which reuses or
 * creates a GameObject named AndroidAlert.
 */
using UnityEngine;
using System;

public class AndroidAlertMain : MonoBehaviour
{
    public static AndroidAlertMain Instance
    {
        // Looks the object up by name on each access. If none exists, a new one is created with
        // this component attached.
        get
        {
            GameObject gO = GameObject.Find("AndroidAlert");

            if (gO == null)
            {
                gO = new GameObject("AndroidAlert");
                return gO.AddComponent<AndroidAlertMain>();
            }

            return gO.GetComponent<AndroidAlertMain>();
        }
    }

    private const string PackageClassName = "com.fenbemex.AlertManager";

    #region Public API

    public void ShowAlertOk(string title, string message, string buttonText)
    {
        AndroidJavaClass alertClass = new AndroidJavaClass(PackageClassName);
        alertClass.CallStatic("ShowAlertOk", title, message, buttonText, GetActivity());
    }

    public void ShowAlertOkCancel(string title, string message, string okText, string cancelText)
    {
        AndroidJavaClass alertClass = new AndroidJavaClass(PackageClassName);
        alertClass.CallStatic("ShowAlertOkCancel", title, message, okText, cancelText, GetActivity());
    }

    public void ShowAlertOkCancelNeutral(string title, string message, string okText, string cancelText, string neutralText)
    {
        AndroidJavaClass alertClass = new AndroidJavaClass(PackageClassName);
        alertClass.CallStatic("ShowAlertOkCancelNeutral", title, message, okText, cancelText, neutralText, GetActivity());
    }

    public event Action OkButtonPressed;

    public event Action CancelButtonPressed;

    public event Action NeutralButtonPressed;

    #endregion

    #region Internal events

    /// <summary>
    /// Each handler uses a null-conditional invoke, so nothing happens when no listener is
    /// subscribed.
    /// </summary>
    private void OnOkButtonPressed()
    {
        OkButtonPressed?.Invoke();
    }

    private void OnCancelButtonPressed()
    {
        CancelButtonPressed?.Invoke();
    }

    private void OnNeutralButtonPressed()
    {
        NeutralButtonPressed?.Invoke();
    }

    #endregion

    #region Utility

    /// <summary>
    /// Reads the static currentActivity field of UnityPlayer, which is passed as the last argument
    /// of every alert call.
    /// </summary>
    private static AndroidJavaObject GetActivity()
    {
        AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        return unityClass.GetStatic<AndroidJavaObject>("currentActivity");
    }

    #endregion
}
