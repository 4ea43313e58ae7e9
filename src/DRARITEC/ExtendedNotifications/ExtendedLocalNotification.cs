/*
 * Describes one local notification in a platform-neutral form and converts it to the Android form.
 * A caller builds it with a delay in seconds. The manager then assigns an id and calls Evalute to
 * turn that delay into an absolute fireDate. The explicit cast to ExtendedAndroidNotification
 * measures the remaining delay from that fireDate. Each ExtendedAction in the list points back to
 * this notification.
 */
using System;
using System.Collections.Generic;
using DRARITEC.ExtendedNotifications.Android;
using UnityEngine;

namespace DRARITEC.ExtendedNotifications
{
    public class ExtendedLocalNotification
    {
        /// <summary>
        /// -1 marks an unassigned id; the manager's PrepareId replaces it with GetHashCode().
        /// </summary>
        public int id = -1;
        /// <summary>
        /// Counted from the moment Evalute runs; the cast turns it into milliseconds counted from
        /// the moment of the cast.
        /// </summary>
        public long delayS;

        public string title;
        public string messege;
        public Color titleColor;
        public string smallIcon; //notify_icon_small
        public string bigIcon; //notify_icon_big
        public string sound;    //Optional. Uses the device's notification sound if not specified
        public bool vibrate = true;   //Optional. Default is true
        public bool lights = true;    //Optional. Default is true
        /// <summary>
        /// Seconds between repeats, where 0 means a one-time notification; the cast multiplies by
        /// 1000, so 60 becomes 60000 ms.
        /// </summary>
        public long repeatS = 0;
        public IosInterval repeatTimeIos;

        /// <summary>
        /// Unset until Evalute runs; the manager may move it into its allowed hours afterwards.
        /// </summary>
        public DateTime fireDate;

        //Actions
        public List<ExtendedAction> actions;

        //Events
        public Action onCreate;
        public Action onDispose;
        

        public ExtendedLocalNotification(long delayS, string title, string messege, Color titleColor,
            string smallIcon, string bigIcon = null, string sound = null,
            bool vibrate = true, bool lights = true, IosInterval repeatTimeIos = IosInterval.None, long repeatS = 0, 
            params ExtendedAction[] actions)
        {
            this.delayS = delayS;
            this.title = title;
            this.messege = messege;
            this.titleColor = titleColor;
            this.smallIcon = smallIcon;
            this.bigIcon = bigIcon;
            this.sound = sound;
            this.vibrate = vibrate;
            this.lights = lights;
            this.repeatS = repeatS;
            this.repeatTimeIos = repeatTimeIos;

            this.actions = new List<ExtendedAction>(actions);
            // More than four actions throws ArgumentException before any action gets its
            // back-reference.
            if (this.actions.Count > 4)
                throw new System.ArgumentException("Can not create notification actions more then 4", "actions");
            foreach (var action in this.actions)
                action.notification = this;
        }

        public void OnCreate()
        {
            Debug.LogFormat("Notification created id={0} message = {3} and setted to {1}\n now {2}", id, fireDate.ToString(), DateTime.Now, messege);
        }

        public void OnDispose()
        {
            Debug.LogFormat("Notification disposed id={0}", id);
        }

        public void Evalute()
        {
            // Uses local time, e.g. delayS = 90 at 10:00:00 gives 10:01:30.
            this.fireDate = DateTime.Now + TimeSpan.FromSeconds(delayS);
        }

        public static explicit operator ExtendedAndroidNotification(ExtendedLocalNotification extendedLocalNotification)
        {
            // The delay is fireDate minus the current time, so fireDate must already be set; a
            // fireDate pushed forward by the manager gives a longer delay. The sound flag is 1
            // when no custom sound name is given and 0 when one is.
            ExtendedAndroidNotification extendedAndroidNotification = new ExtendedAndroidNotification
            {
                id = extendedLocalNotification.id,
                delayMs = (long)extendedLocalNotification.fireDate.Subtract(DateTime.Now).TotalMilliseconds,
                repeatMs = extendedLocalNotification.repeatS * 1000,
                title = extendedLocalNotification.title,
                message = extendedLocalNotification.messege,
                ticker = extendedLocalNotification.messege,
                sound = string.IsNullOrEmpty(extendedLocalNotification.sound) ? 1 : 0,
                soundName = extendedLocalNotification.sound,
                vibrate = extendedLocalNotification.vibrate ? 1 : 0,
                lights = extendedLocalNotification.lights ? 1 : 0,
                largeIconResource = extendedLocalNotification.bigIcon,
                smallIconResource = extendedLocalNotification.smallIcon,             
            };
            Color32 color32 = extendedLocalNotification.titleColor;
            // Bytes go in b, g, r, a order; on a little-endian device this packs as 0xAARRGGBB,
            // e.g. opaque red (255,0,0,255) gives 0xFFFF0000.
            extendedAndroidNotification.bgColor = BitConverter.ToInt32(new[] { color32.b, color32.g, color32.r, color32.a }, 0);
            extendedAndroidNotification.actions = extendedLocalNotification.actions.ConvertAll(ExtendedAndroidAction.FromExtendedAction);
            return extendedAndroidNotification;
        }
    }
}
