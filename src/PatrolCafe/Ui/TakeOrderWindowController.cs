/*
 * Wires the take-order window model and view: the constructor spawns one recipe row per recipe
 * container and copies button and recipe positions from the view into the model. The per-frame
 * stages then sync the decline button, the purchase state and take-order interactability to the
 * view, and forward button clicks back to the model as flags or an offer call.
 */
using PatrolCafe.Orders;

namespace PatrolCafe.Ui
{
    public class TakeOrderWindowController : BaseWindowController<TakeOrderWindowModel,TakeOrderWindowView>
    {
        public TakeOrderWindowController(TakeOrderWindowModel model, TakeOrderWindowView view) : base(model, view)
        {
            foreach (var recipe in Model.RecipesAtKitchen)
            {
                var recipesViews = Model.GetRecipeViews(recipe);

                foreach (var recipeView in recipesViews)
                {
                    View.InitRecipeView(recipe, recipeView.Ingredients, recipeView.IsMagic);
                }
            }
            
            // Positions are read once here, from the layout as it stands right after the rows are
            // spawned.
            Model.TakeOrderButtonPosition = View.TakeOrderButtonPosition;
            Model.RejectOrderButtonPosition = View.RejectOrderButtonPosition;
            Model.MagicRecipePosition = View.MagicRecipeCenterPosition;
            Model.IsDeclineOrderButtonActive = View.IsDeclineOrderButtonActive;
            
            // While CanOnlyTakeOrder is true, every close button is made non-interactable.
            CreatePropertyChecker(Model.CanOnlyTakeOrder, b => View.SetAllExeptTakeOrderInteractible(!b), DRARITEC.MVC.UpdateTypes.Updating);
            View.SetNeedToPurchaseFullVersion(Model.NeedToPurchaseFullVersion.Value);
            View.SetFullVersionPrice(Model.FullVersionPrice);
        }

        protected override void Updating()
        {
            base.Updating();
            
            if(Model.IsDeclineOrderButtonActive != View.IsDeclineOrderButtonActive)
                View.IsDeclineOrderButtonActive = Model.IsDeclineOrderButtonActive;
        }

        protected override void Updated()
        {
            base.Updated();

            if (Model.NeedToPurchaseFullVersion.IsChanged)
            {
                View.SetNeedToPurchaseFullVersion(Model.NeedToPurchaseFullVersion.Value);
            }
        }

        protected override void LateUpdated()
        {
            base.LateUpdated();

            View.SetButtonTakeOrderInteractable(Model.CanTakeOrder);

            // The view clears these flags in each DoUpdate; the model flags are only ever set to
            // true here.
            if (View.IsButtonTakeOrderClicked) Model.IsClickedTakeOrderButton = true;

            if (View.IsButtonDeclineOrderClicked) Model.IsClickedDeclineOrderButton = true;

            if (View.IsButtonPurchaseClicked) Model.ShowOffer();
        }
    }
}
