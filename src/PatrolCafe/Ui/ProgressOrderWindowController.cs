/*
 * Connects the order progress window. Each update shows completion once the order becomes ready,
 * casts the freeze girl's magic on a button click, and refreshes recipe progress when the model
 * reports changes. After updating, it syncs the view's activity; after late updating, it forwards
 * a recipe click to the model.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Magic;
using UnityEngine;

namespace PatrolCafe.Ui
{
	public class ProgressOrderWindowController : BaseWindowController<ProgressOrderWindowModel, ProgressOrderWindowView>
	{
		private const Girls FreezeGirl = Girls.Snejka;
		
		private readonly IMagicsModel _magicsModel;
		
		public Vector3[] RecipeButtonPositions => View.RecipeButtonPositions;
		
		public ProgressOrderWindowController(ProgressOrderWindowModel model, ProgressOrderWindowView view, IMagicsModel magicsModel)
			: base(model, view)
		{
			_magicsModel = magicsModel;
			View.InitCurrentProggressOfOrder(Model.ProgressRecipes);
		}

		protected override void Updating()
		{
			base.Updating();

			if (Model.IsOrderReady.IsChanged && Model.IsOrderReady.Value)
			{
				View.ShowCompleted();
				// Reset clears the change, so ShowCompleted runs only once per change.
				Model.IsOrderReady.Reset();
			}

			if (View.IsMagicButtonClicked)
			{
				_magicsModel.Cast(FreezeGirl);
			}

			if (Model.HasChanges)
			{
				View.UpdateCurrentProggressOfOrder(Model.ProgressRecipes);
			}
		}

		protected override void Updated()
		{
			base.Updated();

			View.IsActive = Model.IsActive;
		}

		protected override void LateUpdated()
		{
			base.LateUpdated();
			if (View.RecipeClickedIndex.IsChanged)
			{
				Model.SetClickedRecipe(View.RecipeClickedIndex.Value);
			}
		}
	}
}
