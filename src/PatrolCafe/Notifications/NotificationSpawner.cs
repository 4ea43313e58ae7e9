/*
 * Schedules local notifications of two kinds, one per available girl whose next gift time is still
 * ahead and every base notification from config, and can close them again. The constructor
 * initialises the manager, hands itself to the listener, then clears. CreateNotifications builds
 * the gift list before the base list, and ProceedNotifications filters the merged sequence through
 * _notificationIds and by fire date before scheduling. _notificationIds is the shared state:
 * ProceedNotifications fills it and ClearAllNotifications empties it, so calling
 * CreateNotifications twice without a clear in between skips every id already scheduled.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.ExtendedNotifications;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Notifications
{
    public class NotificationSpawner
    {
        private readonly ExtendedNotificationsManger _extendedManager;
        /// <summary>
        /// Ids handed to ProceedNotifications since the last clear, including ones that lost a
        /// fire-date clash and were never scheduled; used both to skip repeats and to tell the
        /// manager what to close.
        /// </summary>
        private readonly HashSet<int> _notificationIds = new HashSet<int>();
        
        private readonly ConfigNotifications _configNotifications;
        private readonly ConfigGirls _configGirls;
        private readonly IGirlsProgress _girlsProgress;
        private readonly ITimeProvider _timeProvider;
        
        public NotificationSpawner(ExtendedNotificationsManger extendedManager,
            NotificationListener notificationListener,
            ConfigNotifications configNotifications, ConfigGirls configGirls, IGirlsProgress girlsProgress, ITimeProvider timeProvider)
        {
            _extendedManager = extendedManager;
            _configNotifications = configNotifications;
            _configGirls = configGirls;
            _girlsProgress = girlsProgress;
            _timeProvider = timeProvider;

            // The manager is initialised before the listener gets this spawner. On a new instance
            // the set is still empty, so the ClearAllNotifications call below passes an empty
            // list.
            extendedManager.Init();
            notificationListener.Init(this);
            
            ClearAllNotifications();
        }

        public void ClearAllNotifications()
        {
            // The ids are copied to a list before the set is cleared, so the manager gets the full
            // list of ids.
            var ids = _notificationIds.ToList();
            _extendedManager.CloseAllNotifications(ids);
            _notificationIds.Clear();
        }

        public void CreateNotifications()
        {
            var giftNotifications = CreateGiftNotifications();
            var baseNotifications = CreateBaseNotifications();
            // Gift notifications come first in the sequence, so when a gift and a base
            // notification share an id, the gift one is kept and the base one is skipped.
            var allNotifications = giftNotifications.Concat(baseNotifications);

            ProceedNotifications(allNotifications);
        }

        private List<ExtendedLocalNotification> CreateGiftNotifications()
        {
            var notifications = new List<ExtendedLocalNotification>();

            var delays = GetGiftNotificationDelays();
            foreach (var kv in delays)
            {
                var girl = kv.Value;
                var delay = kv.Key;
            
                var notification = _configNotifications.GetNotificationByGirl(girl);
                var unityNotification = CreateNotification(notification);
                // Overrides the config DelaySeconds that CreateNotification set with the time left
                // until this girl's next gift.
                unityNotification.delayS = delay;
            
                unityNotification = _extendedManager.PrepareNotification(unityNotification);
                notifications.Add(unityNotification);
            }
            
            return notifications;
        }

        private Dictionary<int, Girls> GetGiftNotificationDelays()
        {
            var delays = new Dictionary<int, Girls>();
            
            // Enum.GetValues returns the values sorted by their underlying number, so when two
            // girls get the same delay in seconds, the girl with the lower value keeps the
            // dictionary slot.
            var girls = System.Enum.GetValues(typeof(Girls));
            foreach (Girls girl in girls)
            {
                // None is never given a gift notification.
                if (girl == Girls.None)
                {
                    continue;
                }
                
                var isAvailable = _girlsProgress.IsGirlAvailable(girl);
                if (!isAvailable)
                {
                    continue;
                }
                
                var delay = GetGiftDelaySeconds(girl);
                // Zero or negative means the gift is already due, so no notification is needed.
                if (delay <= 0)
                {
                    continue;
                }

                if (!delays.ContainsKey(delay))
                {
                    delays.Add(delay, girl);
                }
            }

            return delays;
        }

        private List<ExtendedLocalNotification> CreateBaseNotifications()
        {
            var notifications = new List<ExtendedLocalNotification>();
            
            var baseNotifications = _configNotifications.BaseNotifications;
            foreach (var baseNotification in baseNotifications)
            {
                var notification = CreateNotification(baseNotification);
                notification = _extendedManager.PrepareNotification(notification);
                notifications.Add(notification);
            }

            return notifications;
        }
        
        private ExtendedLocalNotification CreateNotification(BaseNotification notification)
        {
            return new ExtendedLocalNotification(notification.DelaySeconds,
                notification.Title, notification.Message, Color.black, notification.SmallIconLink, notification.BigIconLink, null, true, true,
                notification.RepeatIosInterval, notification.RepeatSeconds, new ExtendedAction[0])
            {
                id = notification.Id
            };
        }

        private void ProceedNotifications(IEnumerable<ExtendedLocalNotification> notifications)
        {
            // Keyed by exact fire date, so at most one notification is scheduled for any moment.
            var notificationsByTime = new Dictionary<System.DateTime, ExtendedLocalNotification>();
            
            foreach (var notification in notifications)
            {
                var notificationId = notification.id;
                if (_notificationIds.Contains(notificationId))
                {
                    continue;
                }
                
                _notificationIds.Add(notificationId);
                
                var date = notification.fireDate;
                if (notificationsByTime.ContainsKey(date))
                {
                    var anotherNotificationId = notificationsByTime[date].id;
                    // On a date clash the higher id wins: with ids 3 and 7 at the same time, 7 is
                    // scheduled whichever came first, but both ids remain in _notificationIds.
                    if (notificationId > anotherNotificationId)
                    {
                        notificationsByTime[date] = notification;
                    }
                }
                else
                {
                    notificationsByTime.Add(date, notification);
                }
            }
            
            foreach (var kv in notificationsByTime)
            {
                _extendedManager.ScheduleNotification(kv.Value);
            }
        }

        private int GetGiftDelaySeconds(Girls girl)
        {
            var curTime = _timeProvider.Now;
            var lastGiftDate = _girlsProgress.GetLastGiftCallTime(girl);
            var period = _configGirls.GiftPeriodSpan;
            var nextGiftDate = lastGiftDate + period;
            var timeSpanToGift = nextGiftDate - curTime;

            // The cast truncates toward zero. With a last gift at 10:00, a two-hour period and the
            // time now 11:30, the result is 1800. If 0.6 s remain, it is 0 and the girl is
            // skipped.
            return (int)timeSpanToGift.TotalSeconds;
        }
    }
}
