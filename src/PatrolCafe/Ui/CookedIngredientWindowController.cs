/*
 * The constructor copies the accept button's world position from the view into the model and fills
 * the view's name and sprite from the model. It has no per-frame logic.
 */
#region Usings


#endregion

namespace PatrolCafe.Ui
{
	public class CookedIngredientWindowController : BaseWindowController<CookedIngredientWindowModel, CookedIngredientWindowView>
	{
        #region Constructors

        public CookedIngredientWindowController(CookedIngredientWindowModel model, CookedIngredientWindowView view) : base(model, view)
        {
            Model.PositionAcceptButton = View.PositionAcceptButton;
            View.SetIngredientName(Model.IngredientLocName);
            View.SetIngredientSprite(Model.IngredientSprite);
        }

        #endregion

    }
}
