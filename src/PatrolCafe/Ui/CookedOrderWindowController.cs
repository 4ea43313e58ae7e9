/*
 * Keeps the model's give-order button position in step with the view, copying it at construction
 * and on every update. In the late update it copies the view's click flag into the model, so the
 * model sees a click for that frame only.
 */
#region Usings


#endregion

namespace PatrolCafe.Ui
{
	public class CookedOrderWindowController : BaseWindowController<CookedOrderWindowModel, CookedOrderWindowView>
	{
        #region Constructors

        public CookedOrderWindowController(CookedOrderWindowModel model, CookedOrderWindowView view) : base(model, view)
        {
            Model.GiveOrderButtonPosition = View.GiveOrderButtonPosition;
        }

        protected override void Updating()
        {
            base.Updating();
            // Copied every frame so the model always holds the button's current world position.
            Model.GiveOrderButtonPosition = View.GiveOrderButtonPosition;
        }
		
		protected override void LateUpdated()
		{
            base.LateUpdated();
            Model.IsGiveOrderToGuestButtonClicked = View.GiveOrderButtonIsClicked;
        }
		
        #endregion

    }
}
