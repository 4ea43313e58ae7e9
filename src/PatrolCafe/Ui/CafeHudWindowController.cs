/*
 * Links the HUD model to its view. The constructor gives the view its time provider, then pushes
 * money and ingredient counts without animation, along with button states, the story day and the
 * price. Each frame, Updating animates money when the model's value differs from the view's
 * target, refreshes ingredient counts when the model reports a change, pushes magic info for each
 * girl type, and sets the charm effect and the purchase panel. LateUpdated sets the unlock and
 * upgrade buttons, then reads the view's click flags and calls the matching model method to open a
 * window or start a purchase.
 */
#region Usings

using System;
using System.Linq;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Magic;
using UnityEngine;

#endregion

namespace PatrolCafe.Ui
{
	public class CafeHudWindowController : BaseWindowController<CafeHudWindowModel, CafeHudWindowView>
	{
		#region Fields

		private readonly IMagicUiInfoProvider _magicUiInfoProvider;

		private readonly Girls[] _girlTypes;

		#endregion

		#region Constructors

		public CafeHudWindowController(CafeHudWindowModel model, CafeHudWindowView view, IMagicUiInfoProvider magicUiInfoProvider, Time.ITimeProvider timeProvider)
			: base(model, view)
		{
			// Set first, because the view's counters read this provider whenever a later animated
			// setter runs.
			View.SetTimeProvider(timeProvider);
			View.SetMagicIngredients(Model.GetMagicIngredientCounts(), false);
			View.SetMoney(Model.Money, false);

            _magicUiInfoProvider = magicUiInfoProvider;
            // Every Girls value except None, found once and reused each frame by
            // UpdateMagicImageProgress.
            _girlTypes = Enum.GetValues(typeof(Girls)).Cast<Girls>().Where(p => p != Girls.None).ToArray();

			SetStoryDay();

			View.SetPurchaseShown(Model.ShowPurchaseView);

            View.SetMagicButtonActive(Model.IsMagicsButtonActive);
            View.SetWardrobeButtonActive(Model.IsWardrobeButtonActive);

            View.SetFullVersionPrice(Model.FullVersionPrice);
		}

		#endregion

		#region Methods Unity

		protected override void Updating()
		{
			base.Updating();
			UpdateMagicImageProgress();

			// MoneyValue is the counter's target, so this is true only once per money change, and
			// the animation is not restarted every frame.
			if (View.MoneyValue != Model.Money)
			{
				View.SetMoney(Model.Money);
			}

			// Ingredient counts are rebuilt and pushed only when the magic ingredients progress
			// reports a change.
			if (Model.IsProgressChanged)
			{
				View.SetMagicIngredients(Model.GetMagicIngredientCounts());
			}

			View.ShowMoneyFx(Model.IsCharmActive);

			View.SetPurchaseShown(Model.ShowPurchaseView);
		}

		protected override void LateUpdated()
		{
			base.LateUpdated();
			View.SetUnlockUpgradeButtonsState(Model.HasAvailableUnlockRoom, Model.HasAvailableUpgradeRoom);

			// These flags are set by the view's button listeners and cleared in the view's
			// DoUpdate.
			if (View.IsMagicMenuButtonClicked)
			{
				Model.OpenMagicMenu();
			}

			if (View.IsRoomUpgradeButtonClicked)
			{
				Model.OpenUpgradeWindowRoom();
			}

			if (View.IsRoomUnlockButtonClicked)
			{
				Model.OpenUnlockWindowRoom();
			}

			if (View.IsStoryButtonClicked)
			{
				Model.OpenStoryBookWindow();
			}

			if (View.IsButtonPurchaseClicked)
			{
				Model.LaunchPurchase();
			}

			if (View.IsButtonShowOfferClicked)
			{
				Model.ShowOfferFullVersionWindow();
			}

			if (View.IsButtonSettingsClicked)
			{
				Model.TryOpenSettingsWindow();
			}

			if (View.IsButtonWardrobeClicked)
			{
				Model.OpenWardrobeWindow();
			}
		}

		#endregion

		#region Methods

		public Vector3 GetPositionOfUpgradeButton()
		{
			return View.UpgradeButtonPosition;
		}

		private void UpdateMagicImageProgress()
		{
			foreach (var girl in _girlTypes)
			{
				var currentMagic = _magicUiInfoProvider.GetMagicInfo(girl);
				View.SetMagicInfo(girl, currentMagic);
			}
		}

		private void SetStoryDay()
		{
			View.SetStoryButtonsDay(Model.StoryDay);
		}

		#endregion
	}
}
