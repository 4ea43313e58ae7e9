/*
 * Notification bound to one girl, fixed by the constructor and kept in a serialized field.
 */
using System;
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.Notifications
{
    [Serializable]
    public class GiftNotification : BaseNotification
    {
        [SerializeField]
        private Girls _girl;

        public GiftNotification(Girls girl)
        {
            _girl = girl;
        }

        public Girls Girl => _girl;
    }
}
