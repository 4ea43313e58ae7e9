/*
 * Connects the gift window's model and view. The constructor shows the ingredient and the
 * double-gift option. Updating keeps the button's visibility and the get-gift click in sync with
 * the model, and LateUpdating turns a double-gift click into a full-version purchase request.
 */
namespace PatrolCafe.Ui
{
    public class GiftWindowController : BaseWindowController<GiftWindowModel, GiftWindowView>
    {
        public GiftWindowController(GiftWindowModel model, GiftWindowView view) : base(model, view)
        {
            View.Init(Model.IngredientSprite, Model.Ingredient.LocalizationKey);
            View.SetButtonDoubleGiftActive(Model.CanDouble);
        }

        protected override void Updating()
        {
            base.Updating();

            // Compares against the view's stored state, so the view is updated only when CanDouble
            // flips.
            if (View.IsDoubleGiftActive != Model.CanDouble)
            {
                View.SetButtonDoubleGiftActive(Model.CanDouble);
            }

            if (View.IsGetGiftButtonClicked != Model.IsGetGiftButtonClicked)
            {
                // The view only ever sets its flag to true, so after one click the model's flag
                // stays true.
                Model.SetGetGiftButtonClickState(View.IsGetGiftButtonClicked);
            }
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();

            if (View.IsButtonDoubleGiftClicked)
            {
                Model.PurchaseFullVersion();
            }
        }
    }
}
