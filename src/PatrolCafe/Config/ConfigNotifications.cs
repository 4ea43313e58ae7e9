/*
 * Asset holding gift notifications, one per girl except None, together with a separate list of
 * base notifications.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Notifications;
using UnityEngine;

namespace PatrolCafe.Config {
    public class ConfigNotifications : ScriptableObject {
        [SerializeField]
        private  List<GiftNotification> _giftNotifications;
        [SerializeField]
        private  List<BaseNotification> _baseNotifications;

        public ConfigNotifications() {
            _baseNotifications = new List<BaseNotification>();
            UpdateGiftNotifications();
        }
    
        public List<GiftNotification> GiftNotifications => _giftNotifications;

        public List<BaseNotification> BaseNotifications => _baseNotifications;

        public GiftNotification GetNotificationByGirl(Girls girl)
        {
            // First throws InvalidOperationException when no notification matches the girl.
            return _giftNotifications.First(x => x.Girl == girl);
        }

        public void UpdateGiftNotifications()
        {
            // Returns early when a list already exists, so calling this again never rebuilds the
            // list or duplicates entries.
            if(_giftNotifications != null) return;

            _giftNotifications = new List<GiftNotification>();
            foreach (Girls girl in System.Enum.GetValues(typeof(Girls)))
            {
                if(girl == Girls.None) continue;
                var notification = new GiftNotification(girl);
                _giftNotifications.Add(notification);
            }
        }
    }
}
