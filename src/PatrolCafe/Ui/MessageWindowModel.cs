/*
 * Copies the message data for the window. The window cannot close with back, and back-closing is
 * blocked. Cancelled is false until a button sets it: true for cancel, false for OK.
 */
namespace PatrolCafe.Ui
{
    public class MessageWindowModel : BaseInitableWindowModel<MessageWindowData>
    {
        public MessageWindowModel(MessageWindowData data) : base(data)
        {
            Title = data.Title;
            Message = data.Message;
            CanCancell = data.CanCancell;
        }

        public string Title { get; private set; }
        public string Message { get; private set; }
        public bool CanCancell { get; private set; }
        public bool Cancelled { get; private set; }
        public override bool CanBeClosedWithBack => false;
        /// <summary>
        /// With back-closing both disallowed and blocked, the window can only be dismissed through
        /// its buttons.
        /// </summary>
        public override bool IsClosingWithBackBlocked => true;

        public void SetCancelled(bool cancelled)
        {
            Cancelled = cancelled;
        }
    }
}
