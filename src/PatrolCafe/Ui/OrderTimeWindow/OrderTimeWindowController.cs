/*
 * Drives the order timer view. The slider spans zero to the order's maximum cooking time, and the
 * green zone and icon are set at construction. Each update pushes the remaining time and the
 * freeze state.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Ui.OrderTimeWindow
{
	public class OrderTimeWindowController : BaseWindowController<OrderTimeWindowModel, OrderTimeWindowView>
	{
		public OrderTimeWindowController(OrderTimeWindowModel model, OrderTimeWindowView view) : base(model, view)
		{
			View.SetSliderMinMax(0f, Model.DurationMax);
			
			// The checker re-sends the award icon during late updating whenever the model's
			// property changes; the direct call below covers the initial value.
			this.CreatePropertyChecker(Model.LevelAwardIcon, SetViewSprite, UpdateTypes.LateUpdating);
			SetViewSprite(Model.LevelAwardIcon.Value);
			SetGreenZone();
		}

		protected override void Updating()
		{
			base.Updating();
			
			SetSliderValue();
			View.SetFreezeIsOn(Model.IsFreezeOn);
		}
		
		private void SetSliderValue()
		{
			View.SetSliderValue(Model.DurationLeft);
		}

		private void SetViewSprite(Sprite sprite)
		{
			View.SetSprite(sprite);
		}

		private void SetGreenZone()
		{
			View.SetGreenLineSize(Model.GreenZoneLength);
		}
	}
}
