using System;

namespace DRARITEC.ExtendedNotifications
{
    /// <summary>
    /// A button of a notification. An id of -1 means unassigned; the manager gives it one when the
    /// notification is prepared.
    /// </summary>
    public class ExtendedAction
    {
        public int id = -1;
        public string title;
        public bool foreGround = true;

        public Action onAction;
        public Action onDispose;

        public ExtendedLocalNotification notification;

        public ExtendedAction(string title, Action onAction, Action onDispose)
        {
            this.title = title;
            this.onAction = onAction;
            this.onDispose = onDispose;
        }
    }
}
