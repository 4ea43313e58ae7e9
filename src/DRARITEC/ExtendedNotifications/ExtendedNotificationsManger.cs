/*
 * Schedules, cancels and dispatches local notifications on Android through a native Java plugin
 * reached with AndroidJavaClass. Init must run first: it turns the inspector hours into the
 * allowed window, reads the bundle identifier and creates the action registry. Callers pass a
 * notification through PrepareNotification, which assigns ids, registers each action and fixes the
 * fire time inside the window. ScheduleNotification then casts it to the Android form and calls
 * the native setter. ReciveActionNotificationHandler looks a reported action id up in the shared
 * registry and runs its callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.ExtendedNotifications.Android;
using UnityEngine;

namespace DRARITEC.ExtendedNotifications
{
    public class ExtendedNotificationsManger : MonoBehaviour
    {
        /// <summary>
        /// Hours of the day that bound when notifications may fire; they are read only in Init, so
        /// inspector changes need another Init call.
        /// </summary>
        [Header("Notifications' available hours:")]
        [SerializeField]
        private int _startHour = 9;
        [SerializeField]
        private int _endHour = 21;

        /// <summary>
        /// Window start and end built from _startHour and _endHour, e.g. 9 and 21 give 09:00 and
        /// 21:00.
        /// </summary>
        public TimeSpan TimeA;
        public TimeSpan TimeB;
        //Settings
        public string bundleIdentifier;
        private const string ANDROID_NATIVE_MANGER_CLASS = "net.agasper.unitynotification.UnityNotificationManager";
        private const string ANDROID_NATIVE_ACTION_CLASS = "net.agasper.unitynotification.NotificationAction";

        //Runtime registre
        public Dictionary<int, ExtendedAction> actions;

        public void Init()
        {
            TimeA = new TimeSpan(_startHour, 0, 0);
            TimeB = new TimeSpan(_endHour, 0, 0);
            bundleIdentifier = Application.identifier;
            actions = new Dictionary<int, ExtendedAction>();
        }

        public ExtendedLocalNotification PrepareNotification(ExtendedLocalNotification extendedLocalNotification)
        {
            // PrepareId also writes the id onto the notification, so the action log in
            // PrepareActions already shows it.
            int id = PrepareId(extendedLocalNotification);
            PrepareActions(extendedLocalNotification);

            extendedLocalNotification.id = id;
            // Must precede the window check, which reads fireDate.
            extendedLocalNotification.Evalute();
            
            //to schedule from 9am to 9pm
            if (extendedLocalNotification.fireDate.TimeOfDay > new TimeSpan(0, 0, 0) &&
                extendedLocalNotification.fireDate.TimeOfDay < TimeA)
            {
                // Before the window (e.g. 06:30) the time of day is replaced by TimeA on the same
                // date, giving 09:00. The comparisons are strict, so exactly midnight or exactly
                // TimeA stays unchanged.
                extendedLocalNotification.fireDate = extendedLocalNotification.fireDate -
                                                     extendedLocalNotification.fireDate.TimeOfDay +
                                                     (TimeA);
            }
            else if (extendedLocalNotification.fireDate.TimeOfDay > TimeB &&
                     extendedLocalNotification.fireDate.TimeOfDay < new TimeSpan(23, 59, 59))
            {
                // After the window (e.g. 22:15) the time becomes TimeA and the date moves to the
                // next day, giving 09:00 tomorrow; exactly TimeB and times from 23:59:59 on are
                // left as they are.
                extendedLocalNotification.fireDate = extendedLocalNotification.fireDate -
                                                     extendedLocalNotification.fireDate.TimeOfDay +
                                                     (TimeA);
                extendedLocalNotification.fireDate = extendedLocalNotification.fireDate.AddDays(1);
            }

            return extendedLocalNotification;
        }

        public void ScheduleNotification(ExtendedLocalNotification extendedLocalNotification)
        {
            // The cast computes delayMs from fireDate at this moment, so the time spent between
            // preparing and scheduling is subtracted.
            extendedLocalNotification.OnCreate();
            CreateAndroidNotification((ExtendedAndroidNotification) extendedLocalNotification);
        }

        private int PrepareId(ExtendedLocalNotification extendedLocalNotification)
        {
            var id = extendedLocalNotification.id;
            if (id != -1)
                return id;
            
            // A notification without an explicit id takes its object hash code.
            id = extendedLocalNotification.GetHashCode();
            extendedLocalNotification.id = id;
            return id;
        }

        private List<ExtendedAction> PrepareActions(ExtendedLocalNotification extendedLocalNotification)
        {
            // ConvertAll keeps the same action objects but replaces the notification's list. Each
            // action without an id gets its hash code as id and is then registered.
            return extendedLocalNotification.actions = extendedLocalNotification.actions
                .ConvertAll(item =>
                {
                    if (item.id == -1)
                    {
                        item.id = item.GetHashCode();
                    }

                    // Removing first keeps Dictionary.Add from throwing on a duplicate id; the
                    // previous holder of that id gets its onDispose call, even when it is this
                    // same action prepared again.
                    RemoveAction(item.id);
                    actions.Add(item.id, item);
                    Debug.LogFormat("Action id={0} from notification id={1}", item.id, extendedLocalNotification.id);

                    return item;
                }).ToList();
        }

        private void CreateAndroidNotification(ExtendedAndroidNotification extendedAndroidNotification)
        {
            // Comes from Init, so it is null if Init has not run.
            extendedAndroidNotification.bundle = bundleIdentifier;
            AndroidJavaClass notificationManager = new AndroidJavaClass(ANDROID_NATIVE_MANGER_CLASS);
            if (notificationManager != null)
            {
                // Stays null when there are no actions, and null is what the native call receives.
                AndroidJavaObject actionList = null;

                if (extendedAndroidNotification.actions.Count > 0)
                {
                    actionList = new AndroidJavaObject("java.util.ArrayList");

                    foreach (AndroidJavaObject action in extendedAndroidNotification.actions.ConvertAll(item =>
                    {
                        // Each action gets this component's GameObject and
                        // ReciveActionNotificationHandler as its handler before being turned into
                        // a native object of the action class.
                        item.handlerObject = gameObject;
                        item.handlerMethod = ReciveActionNotificationHandler;
                        
                        Debug.LogFormat("Action Before ToNative id = {0}", item.id);
                        return item.ToNativeAction(ANDROID_NATIVE_ACTION_CLASS);
                    }))
                    {
                        actionList.Call<bool>("add", action);
                    }
                }

                // A zero repeat interval picks the one-shot setter; any other value picks the
                // repeating setter, whose argument list takes repeatMs right after the ticker.
                if(extendedAndroidNotification.repeatMs == 0)
                    notificationManager.CallStatic("SetNotification",
                        extendedAndroidNotification.id,
                        extendedAndroidNotification.delayMs,
                        extendedAndroidNotification.title,
                        extendedAndroidNotification.message,
                        extendedAndroidNotification.ticker,
                        extendedAndroidNotification.sound,
                        extendedAndroidNotification.soundName,
                        extendedAndroidNotification.vibrate,
                        extendedAndroidNotification.lights,
                        extendedAndroidNotification.largeIconResource,
                        extendedAndroidNotification.smallIconResource,
                        extendedAndroidNotification.bgColor,                        
                        extendedAndroidNotification.bundle,
                        extendedAndroidNotification.channel,
                        actionList
                        );
                else  notificationManager.CallStatic("SetRepeatingNotification",
                        extendedAndroidNotification.id,
                        extendedAndroidNotification.delayMs,
                        extendedAndroidNotification.title,
                        extendedAndroidNotification.message,
                        extendedAndroidNotification.ticker,
                        extendedAndroidNotification.repeatMs,
                        extendedAndroidNotification.sound,
                        extendedAndroidNotification.soundName,
                        extendedAndroidNotification.vibrate,
                        extendedAndroidNotification.lights,
                        extendedAndroidNotification.largeIconResource,
                        extendedAndroidNotification.smallIconResource,
                        extendedAndroidNotification.bgColor,                        
                        extendedAndroidNotification.bundle,
                        extendedAndroidNotification.channel,
                        actionList
                        );
            }
        }

        public void CloseAllNotifications(IEnumerable<int> notificationIds)
        {
            Debug.LogFormat("Closing all notifications...");  

            // Only native notifications are closed; the action registry keeps its entries.
            CloseAllAndroidNotification(notificationIds);

        }

        private void RemoveAction(ExtendedAction action)
        {
            RemoveAction(action.id);
        }

        private void RemoveAction(int actionId)
        {
            // Unknown ids are ignored.
            if (!actions.ContainsKey(actionId))
                return;

            var action = actions[actionId];
            // The entry is removed before onDispose runs, so the callback no longer finds it in
            // the registry.
            actions.Remove(actionId);
            if(action.onDispose != null)
                action.onDispose();
        }

        private void CloseAndroidNotification(int id)
        {
            AndroidJavaClass notificationManager = new AndroidJavaClass(ANDROID_NATIVE_MANGER_CLASS);
            if (notificationManager != null)
            {
                notificationManager.CallStatic("CancelPendingNotification", id);
            }
        }

        private void CloseAllAndroidNotification(IEnumerable<int> notificationIds)
        {
            AndroidJavaClass notificationManager = new AndroidJavaClass(ANDROID_NATIVE_MANGER_CLASS);
            if (notificationManager != null)
            {
                // Clears notifications already shown first, then cancels each pending one by id.
                notificationManager.CallStatic("ClearShowingNotifications");
            }

            foreach (int notificationId in notificationIds)
            {
                CloseAndroidNotification(notificationId);
            }
        }

        public void ReciveActionNotificationHandler(string actionIdStr)
        {
            // The id arrives as text; int.Parse throws FormatException when it is not a whole
            // number.
            var actionId = int.Parse(actionIdStr);
            if (!actions.ContainsKey(actionId))
            {
                Debug.LogWarningFormat("Getted recive from action id={0}<{1}> but not registred", actionId, actionIdStr);
                return;
            }

            var action = actions[actionId];

            // The action stays registered after running, so the same id can trigger it again.
            if (action.onAction != null)
                action.onAction();
        }



    }
}
