/*
 * Fills the view with the model's grouped ingredients and on each late update copies the clicked
 * ingredient into the model, None when nothing was clicked.
 */
using PatrolCafe.Ui;

namespace PatrolCafe.TestMachines
{
    public class SelectIngredientWindowController : BaseWindowController<SelectIngredientWindowModel, SelectIngredientWindowView> 
    {
        public SelectIngredientWindowController(SelectIngredientWindowModel model, SelectIngredientWindowView view) : base(model, view) 
        {
            View.Init(Model.IngredientsByMachine);
        }

        protected override void LateUpdated()
        {
            base.LateUpdated();

            Model.SelectedIngredientId = View.ClickedIngredient;
        }
    }
}
