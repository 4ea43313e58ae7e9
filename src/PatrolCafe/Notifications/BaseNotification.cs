/*
 * Serializable description of a notification. It holds the type, delay and repeat interval in
 * seconds, an iOS repeat interval, localization keys for the title and message, icon references
 * and an id. Title and Message are resolved through Localization each time they are read, so they
 * follow the current language. The hour properties convert to and from the stored seconds.
 */
using System;
using DRARITEC.ExtendedNotifications;
using UnityEngine;
using UnityUi.Localization;

namespace PatrolCafe.Notifications
{
    [Serializable]
    public class BaseNotification
    {
        [SerializeField]
        private NotificationType _type;
        [SerializeField]
        private int _delaySeconds;
        [SerializeField]
        private int _repeatSeconds;
        [SerializeField]
        private IosInterval _repeatIosInterval;
        [SerializeField]
        private string _titleLocKey;
        [SerializeField]
        private string _messageLocKey;
        [SerializeField]
        private string _smallIconLink;
        [SerializeField]
        private string _bigIconLink;
        [SerializeField]
        private int _id;
        public const int MinsInHour = 60;
        /// <summary>
        /// 60 × 60 = 3600 seconds per hour.
        /// </summary>
        private const int SecondsInHour = 60*MinsInHour;

        public string Title => Localization.Get(_titleLocKey);
        public string Message => Localization.Get(_messageLocKey);
        public int DelaySeconds => _delaySeconds;
        public int RepeatSeconds => _repeatSeconds;
        public NotificationType Type { get { return _type; } set { _type = value; } }
        public int DelayHours
        {
            // Integer division truncates: 5400 stored seconds reads as 1 hour, and setting 2
            // stores 7200.
            get { return _delaySeconds / SecondsInHour; }
            set { _delaySeconds = value * SecondsInHour; }
        }
        public int RepeatHours
        {
            // Same conversion as DelayHours. For example, 1800 seconds reads as 0 hours.
            get { return _repeatSeconds / SecondsInHour; }
            set { _repeatSeconds = value * SecondsInHour; }
        }
        public IosInterval RepeatIosInterval
        {
            get { return _repeatIosInterval; }
            set { _repeatIosInterval = value; }
        }
        public string TitleLocKey { get { return _titleLocKey; } set { _titleLocKey = value; } }
        public string MessageLocKey { get { return _messageLocKey; } set { _messageLocKey = value; } }
        public string SmallIconLink { get { return _smallIconLink; } set { _smallIconLink = value; } }
        public string BigIconLink { get { return _bigIconLink; } set { _bigIconLink = value; } }
        public int Id { get { return _id; } set { _id = value; } }
    }
}
