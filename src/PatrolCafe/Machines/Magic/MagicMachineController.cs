/*
 * Connects the magic machine model and view. During Updating it copies the view's flask-changed
 * flag into the model and pushes model state into the view. With new ingredients that state
 * includes button positions, food sprite, total and per-flask counts, and enabled flask buttons.
 * It also includes the specified next ingredient and hiding the food once cooked. After the update
 * it copies sprayed state, progress and spray readiness back into the model. The constructor
 * passes the time provider on to the view.
 */
using DRARITEC.MVC;
using PatrolCafe.Time;

namespace PatrolCafe.Machines.Magic
{
	public class MagicMachineController : BaseMachineController<MagicMachineModel, MagicMachineView>
	{
		public MagicMachineController(MagicMachineModel model, MagicMachineView view, ITimeProvider timeProvider)
			: base(model, view)
		{
			View.SetTimeProvider(timeProvider);
		}

		protected override void Updating()
		{
			base.Updating();
			Model.IsFlaskChanged = View.IsFlasksChanged;

			HandleModelChanges();
		}

		protected override void Updated()
		{
			base.Updated();

			HandleViewChanges();
		}

		private void HandleModelChanges()
		{
			if (Model.HasNewIngredients)
			{
				// Must run before reading PipeBtnPositions so the model gets the current button
				// positions.
				View.UpdateBtnPositions();
				Model.SetPipeBtnPositions(View.PipeBtnPositions);
				View.SetFoodSprite(Model.FoodSprite);
				View.SetIngredientsCount(Model.MaximumIngredientsCount);
				Model.MainBtnPosition = View.MainBtnPosition;

				foreach (var ingredient in Model.TargetIngredients)
				{
					View.SetFlaskButtonActive(true, ingredient.Id);
					View.SetConcreteIngredientCount(ingredient.Id, Model.GetIngredietCountById(ingredient.Id));
				}
			}

			if (View.SpecyfiedIngredientId != Model.SpecifyedNextIngredient)
			{
				View.SetSpecyfiedIngredient(Model.SpecifyedNextIngredient);
			}

			if (Model.CookedIngredients != null && Model.CookedIngredients.Count > 0)
			{
				View.SetFoodSpriteIsActive(false);
			}
		}

		private void HandleViewChanges()
		{
			// Goes through SetIsSprayed only on change, so the spray timestamp is taken once when
			// spraying begins.
			if (Model.IsSprayed != View.IsSprayed)
			{
				Model.SetIsSprayed(View.IsSprayed);
			}
			Model.Progress = View.Progress;
			Model.IsSprayReady = View.IsSprayReady;
		}
	}
}
