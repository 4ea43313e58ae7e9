using UnityEngine;

namespace DRARITEC.ExtendedNotifications.Android
{
    public delegate void ActionHandler(string actionId);

    /// <summary>
    /// Android form of a shared action. A tap is sent back to handlerObject's handlerMethod with the
    /// action id as a decimal string.
    /// </summary>
    public class ExtendedAndroidAction
    {
        public int id;
        public string title;
        public bool foreground;
        public GameObject handlerObject;
        public ActionHandler handlerMethod;

        public static ExtendedAndroidAction FromExtendedAction(ExtendedAction action)
        {
            return new ExtendedAndroidAction
            {
                id = action.id,
                title = action.title,
                foreground = action.foreGround
            };
        }

        /// <summary>
        /// Builds the plugin's action object; the handler is passed by object and method name, as
        /// UnitySendMessage needs them.
        /// </summary>
        public AndroidJavaObject ToNativeAction(string className)
        {
            var action = new AndroidJavaObject(className);
            action.Call("setIdentifier", id.ToString());
            action.Call("setTitle", title);
            action.Call("setForeground", foreground);
            action.Call("setGameObject", handlerObject != null ? handlerObject.name : string.Empty);
            action.Call("setHandlerMethod", handlerMethod != null ? handlerMethod.Method.Name : string.Empty);
            return action;
        }
    }
}
