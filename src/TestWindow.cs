/*
 * Demo window that drives ExtendedNotificationsManger from UI controls. Start wires the buttons
 * and color sliders and calls the manager's Init. That call must happen before any button is used,
 * because preparing a notification writes to the manager's action registry. Each schedule button
 * reads the delay in seconds from the input field, builds a notification titled in the current
 * swatch color, prepares and schedules it, and records its id. The clear button hands the recorded
 * ids to the manager and then forgets them.
 */
using DRARITEC.ExtendedNotifications;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TestWindow : MonoBehaviour
{
    [SerializeField]
    private ExtendedNotificationsManger notificationsManger;

    [SerializeField]
    private InputField timerText;
    [SerializeField]
    private Button simpleNotificationButton;
    [SerializeField]
    private Button bigIconNotificationButton;
    [SerializeField]
    private Button actionsNotificationButton;
    [SerializeField]
    private Button clearAllNotificationButton;

    [SerializeField]
    private Slider rSlider;
    [SerializeField]
    private Slider gSlider;
    [SerializeField]
    private Slider bSlider;
    [SerializeField]
    private Slider aSlider;

    [SerializeField]
    private Image colorImage;

    private void Start()
    {
        Init();
    }

    public void Init()
    {
        // Starts the delay at zero seconds.
        timerText.text = 0.ToString();

        simpleNotificationButton.onClick.AddListener(OnClickSimpleNotificationButton);
        bigIconNotificationButton.onClick.AddListener(OnClickBigIconNotificationButton);
        actionsNotificationButton.onClick.AddListener(OnClickActionsNotificationButton);
        clearAllNotificationButton.onClick.AddListener(OnClickClearAllNotificationButton);

        rSlider.onValueChanged.AddListener(OnChangedColor);
        gSlider.onValueChanged.AddListener(OnChangedColor);
        bSlider.onValueChanged.AddListener(OnChangedColor);
        aSlider.onValueChanged.AddListener(OnChangedColor);

        notificationsManger.Init();
        // Syncs the swatch with the sliders' initial values, since OnChangedColor runs only on a
        // change.
        colorImage.color = new Color(rSlider.value, gSlider.value, bSlider.value, aSlider.value);
    }

    /// <summary>
    /// Ids of scheduled notifications, later passed to CloseAllNotifications; the set ignores a
    /// repeated id.
    /// </summary>
    HashSet<int> _notificationsIds = new HashSet<int>();
    private void OnClickSimpleNotificationButton()
    {
        long delayS;
        // Non-numeric or out-of-range text stops here without scheduling anything.
        if (!long.TryParse(timerText.text, out delayS))
        {
            Debug.LogWarningFormat("Please enter valid long number to timer: {0}", timerText.text);
            return;
        }

        // No big icon; sound, vibration, lights and repeat keep their defaults, so it fires once.
        var extendedLocalNotification = new ExtendedLocalNotification(delayS, "Simple", "The simple notification", colorImage.color, "notify_icon_small", null);
        // Returns the same object with id and fireDate set, which ScheduleNotification relies on
        // for the delay.
        extendedLocalNotification = notificationsManger.PrepareNotification(extendedLocalNotification);
        notificationsManger.ScheduleNotification(extendedLocalNotification);

        // Read after preparing, since the id is -1 until PrepareId runs.
        var id = extendedLocalNotification.id;
        _notificationsIds.Add(id);
    }

    private void OnClickBigIconNotificationButton()
    {
        long delayS;
        if (!long.TryParse(timerText.text, out delayS))
        {
            Debug.LogWarningFormat("Please enter valid long number to timer: {0}", timerText.text);
            return;
        }

        // "file" is passed as the big icon resource name.
        var extendedLocalNotification = new ExtendedLocalNotification(delayS, "Big", "The simple notification with big icon", colorImage.color, "notify_icon_small", "file");
        extendedLocalNotification = notificationsManger.PrepareNotification(extendedLocalNotification);
        notificationsManger.ScheduleNotification(extendedLocalNotification);

        var id = extendedLocalNotification.id;
        _notificationsIds.Add(id);
    }

    private void OnClickActionsNotificationButton()
    {
        long delayS;
        if (!long.TryParse(timerText.text, out delayS))
        {
            Debug.LogWarningFormat("Please enter valid long number to timer: {0}", timerText.text);
            return;
        }

        // Three actions, under the four-action limit the constructor enforces; each logs when
        // pressed and when disposed.
        var extendedLocalNotification = new ExtendedLocalNotification(delayS, "Actions", "The notification with actions", colorImage.color, "notify_icon_small", "file", null, true, true, actions: new[] {
            new ExtendedAction("Action1", () => Debug.LogFormat("Action1 Pressed"), () => Debug.LogFormat("Action1 Disposed")),
            new ExtendedAction("Action2", () => Debug.LogFormat("Action2 Pressed"), () => Debug.LogFormat("Action2 Disposed")),
            new ExtendedAction("Action3", () => Debug.LogFormat("Action3 Pressed"), () => Debug.LogFormat("Action3 Disposed"))
        });
        extendedLocalNotification = notificationsManger.PrepareNotification(extendedLocalNotification);
        notificationsManger.ScheduleNotification(extendedLocalNotification);

        var id = extendedLocalNotification.id;
        _notificationsIds.Add(id);
    }

    private void OnClickClearAllNotificationButton()
    {
        var notificationIds = _notificationsIds.ToList();
        
        notificationsManger.CloseAllNotifications(notificationIds);
        // Only this record is cleared; the actions stay in the manager's registry.
        _notificationsIds.Clear();
    }

    private void OnChangedColor(float value)
    {
        // All four sliders share this handler, so the passed value is ignored and the color is
        // rebuilt from every slider.
        colorImage.color = new Color(rSlider.value, gSlider.value, bSlider.value, aSlider.value);
    }

    // Unload window
    public void Unload()
    {
        // Removes every listener Init added; the manager's state is left untouched.
        simpleNotificationButton.onClick.RemoveAllListeners();
        bigIconNotificationButton.onClick.RemoveAllListeners();
        actionsNotificationButton.onClick.RemoveAllListeners();
        clearAllNotificationButton.onClick.RemoveAllListeners();

        rSlider.onValueChanged.RemoveAllListeners();
        gSlider.onValueChanged.RemoveAllListeners();
        bSlider.onValueChanged.RemoveAllListeners();
        aSlider.onValueChanged.RemoveAllListeners();

    }
}
