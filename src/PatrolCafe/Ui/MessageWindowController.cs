/*
 * Pushes the title, message and cancel availability to the view once. After that, each late update
 * records in the model which button was pressed.
 */
namespace PatrolCafe.Ui
{
    public class MessageWindowController : BaseWindowController<MessageWindowModel, MessageWindowView>
    {
        public MessageWindowController(MessageWindowModel model, MessageWindowView view) : base(model, view)
        {
            View.SetCanCancell(Model.CanCancell);
            View.SetTexts(Model.Title, Model.Message);
        }
        
        protected override void LateUpdating()
        {
            base.LateUpdating();
            
            if (View.IsButtonClickedCancell)
            {
                Model.SetCancelled(true);
            }
            
            // OK is checked after cancel, so if both are pressed in the same frame, Cancelled ends
            // up false.
            if (View.IsButtonClickedOk)
            {
                Model.SetCancelled(false);
            }
        }
    }
}
