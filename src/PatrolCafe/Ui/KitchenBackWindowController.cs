/*
 * Copies the view's back-button click flag into the model on each late update, so other code can
 * read the click from the model.
 */
namespace PatrolCafe.Ui
{
    public class KitchenBackWindowController : BaseWindowController<KitchenBackWindowModel, KitchenBackWindowView>
    {
        public KitchenBackWindowController(KitchenBackWindowModel model, KitchenBackWindowView view) : base(model, view)
        {}

        protected override void LateUpdating()
        {
            base.LateUpdating();
            Model.IsButtonBackClicked = View.IsButtonBackClicked;
        }
    }
}
