/*
 * Value type pairing a Unity touch with its UI flag and its world click or drag target; InputModel
 * copies it and rewrites the settable parts to carry state from frame to frame.
 */
using UnityEngine;

namespace PatrolCafe.Input
{
    public struct TouchInfo
    {
        public TouchInfo(Touch touch, bool isUiTouch, IClickable clickable, IDragable dragable)
        {
            Touch = touch;
            IsUiTouch = isUiTouch;
            Clickable = clickable;
            Dragable = dragable;
        }

        /// <summary>
        /// The touch is fixed at construction; only the targets and the UI flag can be reassigned.
        /// </summary>
        public Touch Touch { get; private set; }
        public IClickable Clickable { get; set; }
        public IDragable Dragable { get; set; }
        public bool IsUiTouch { get; set; }
    }
}
