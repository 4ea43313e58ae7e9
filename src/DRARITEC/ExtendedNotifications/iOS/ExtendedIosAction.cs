/*
 * Copies an ExtendedAction into a flat iOS action record: the id becomes a string, GameObject is
 * left empty and the handler method is fixed to "OnAction".
 */
namespace DRARITEC.ExtendedNotifications.iOS
{
    public struct ExtendedIosAction
    {
        public string Identifier;
        public string Title;
        public bool Foreground;
        public string GameObject;
        public string HandlerMethod;
        public static ExtendedIosAction CreateFrom(ExtendedAction action)
        {
            var extendedIosAction = new ExtendedIosAction()
            {
                Identifier = action.id.ToString(),
                Title = action.title,
                Foreground = action.foreGround,
                GameObject = string.Empty,
                HandlerMethod = "OnAction"
            };
            return extendedIosAction;
        }
    }
}
