/*
 * The constructor fills the view's name and images from the model and copies the accept button's
 * world position into the model.
 */
#region Usings


#endregion

namespace PatrolCafe.Ui
{
	public class CookedRecipeWindowController : BaseWindowController<CookedRecipeWindowModel, CookedRecipeWindowView>
	{
        #region Constructors

        public CookedRecipeWindowController(CookedRecipeWindowModel model, CookedRecipeWindowView view) : base(model, view)
        {
            View.SetRecipeName(Model.RecipeName);
            View.SetRecipeSprite(Model.RecipeSprite);
            Model.PositionAcceptButton = View.PositionAcceptButton;
        }

        #endregion
    }
}
