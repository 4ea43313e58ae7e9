/*
 * Mirrors an order's kitchen recipes as ProgressRecipe entries for the view; the entries are built
 * once and refreshed in place whenever the order reports a change during Update. It also tracks a
 * clicked recipe, an order-ready flag, the window's activity, and whether a completed quest has
 * unlocked the magic button.
 */
using System.Collections.Generic;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.Magic;
using PatrolCafe.Orders;
using PatrolCafe.PlayerProgress;

namespace PatrolCafe.Ui
{
	public class ProgressOrderWindowModel : BaseInitableWindowModel<ProgressOrderWindowData>
	{
		private readonly List<IKitchenRecipe> _recipeAtKitchen;
		private readonly IOrder _order;
		
		protected ProgressOrderWindowModel(ProgressOrderWindowData data, IQuestsProgress questsProgress, ConfigMagic configMagic) : base(data)
		{
			// Indexes in this list line up with ProgressRecipes, which is built from it in the
			// same order.
			_recipeAtKitchen = data.Order.KitchenRecipes;
			_order = data.Order;
			FillRecipeForView();
			
			IsOrderReady = new ChangableProperty<bool>(); 
			ClickedKitchenRecipe = new ChangableProperty<IKitchenRecipe>();
			IsActive = true;
			var magicQuestKey = configMagic.OpenQuestId;
			IsMagicButtonActive = questsProgress.IsQuestCompleted(magicQuestKey);
		}

		public override bool CanBeClosedWithBack => false;
		public override bool IsClosingWithBackBlocked => false;
		public List<ProgressRecipe> ProgressRecipes { get; private set; }
		public bool HasChanges { get; set; }

		public ChangableProperty<IKitchenRecipe> ClickedKitchenRecipe { get; private set; }
		public ChangableProperty<bool> IsOrderReady { get; private set; }

		public bool IsMagicButtonActive { get; private set; }
		
		public bool IsActive { get; set; }

		public override void Update()
		{
			base.Update();
			
			HandleOrderChanges();
		}

		public void SetClickedRecipe(int index)
		{
			// Out-of-range indexes, negative ones included, are ignored and leave the last clicked
			// recipe unchanged.
			if (index >= 0 && index < _recipeAtKitchen.Count)
			{
				ClickedKitchenRecipe.SetValueChanged(_recipeAtKitchen[index]);
			}
		}

		public void GiveOrderToGuest()
		{
			_order.GiveToGuest();
		}

		public void SetOrderReady()
		{
			IsOrderReady.Value = true;
		}

		private void FillRecipeForView()
		{
			ProgressRecipes = new List<ProgressRecipe>();
			foreach (var recipe in _recipeAtKitchen)
			{
				// Each entry starts with the recipe's icon and its current main-recipe progress.
				// IsMagic is true only for a magic recipe that is already cooked.
				var progressRecipe = new ProgressRecipe(recipe.Recipe.Icon)
				{
					Progress = GetProgressValue(recipe),
					IsMagic = recipe.IsMagicRecipe && recipe.IsCooked
				};
				
				ProgressRecipes.Add(progressRecipe);
			}
		}

		private void UpdateRecipesForView()
		{
			// Entries are updated in place by index, so the order's recipe count must still match
			// the list built at construction.
			for (var i = 0; i < _recipeAtKitchen.Count; i++)
			{
				ProgressRecipes[i].Progress = GetProgressValue(_recipeAtKitchen[i]);
				ProgressRecipes[i].IsMagic = _recipeAtKitchen[i].IsMagicRecipe && _recipeAtKitchen[i].IsCooked;
			}
		}

		private float GetProgressValue(IKitchenRecipe kitchenRecipe)
		{
			return kitchenRecipe.MainRecipeCookedProgress;
		}

		private void HandleOrderChanges()
		{
			if (_order.IsChanged)
			{
				UpdateRecipesForView();
			}

			// HasChanges copies the order's change flag on each update, so the controller
			// refreshes the view only on updates where the order changed.
			HasChanges = _order.IsChanged;
		}
	}
}
