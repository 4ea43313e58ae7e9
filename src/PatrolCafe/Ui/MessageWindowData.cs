/*
 * Input for the message window: title, message, and whether cancelling is offered. The
 * two-argument constructor sets cancel to false.
 */
namespace PatrolCafe.Ui
{
    public class MessageWindowData : BaseWindowData
    {
        public MessageWindowData(string title, string message)
        {
            Title = title;
            Message = message;
            CanCancell = false;
        }

        public MessageWindowData(string title, string message, bool canCancell)
        {
            Title = title;
            Message = message;
            CanCancell = canCancell;
        }

        public string Title { get; private set; }
        public string Message { get; private set; }
        public bool CanCancell { get; private set; }
    }
}
