/*
 * Unity component that creates notifications when the app loses focus, is paused or quits, and
 * clears them when focus returns or the app resumes. Nothing happens until Init supplies the
 * spawner.
 */
using UnityEngine;

namespace PatrolCafe.Notifications
{
    public class NotificationListener : MonoBehaviour
    {
        private NotificationSpawner _notificationSpawner;

        public void Init(NotificationSpawner notificationSpawner)
        {
            _notificationSpawner = notificationSpawner;
        }

        /// <summary>
        /// Gaining focus clears pending notifications; losing focus creates them.
        /// </summary>
        private void OnApplicationFocus(bool hasFocus)
        {
            if (_notificationSpawner == null)
            {
                return;
            }

            if (hasFocus)
            {
                _notificationSpawner.ClearAllNotifications();
            }
            else
            {
                _notificationSpawner.CreateNotifications();
            }
        }

        /// <summary>
        /// pauseStatus true means the app is being paused, so notifications are created; resuming
        /// clears them.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (_notificationSpawner == null)
            {
                return;
            }
            if (pauseStatus)
            {
                _notificationSpawner.CreateNotifications();
            }
            else
            {
                _notificationSpawner.ClearAllNotifications();
            }
        }

        /// <summary>
        /// Quitting always creates notifications so they can fire while the app is closed.
        /// </summary>
        private void OnApplicationQuit()
        {
            if (_notificationSpawner == null)
            {
                return;
            }
            _notificationSpawner.CreateNotifications();
        }
    }
}
