using System.Collections.Generic;

namespace DRARITEC.ExtendedNotifications.Android
{
    /// <summary>
    /// The arguments of the native SetNotification call. Flags are 0 or 1, bgColor is ARGB.
    /// </summary>
    public class ExtendedAndroidNotification
    {
        public int id;
        public long delayMs;
        public long repeatMs;
        public string title;
        public string message;
        public string ticker;
        public int sound;
        public string soundName;
        public int vibrate;
        public int lights;
        public string largeIconResource;
        public string smallIconResource;
        public int bgColor;
        public string bundle;
        public string channel;

        public List<ExtendedAndroidAction> actions = new List<ExtendedAndroidAction>();
    }
}
