/*
 * Exposes an order's cooking timer to the window: remaining and maximum duration, freeze state,
 * the level award icon refreshed on each update, and a green zone length fixed at construction.
 */
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Config;
using PatrolCafe.Magic;
using PatrolCafe.Orders;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.Ui.OrderTimeWindow
{
	public class OrderTimeWindowModel : BaseInitableWindowModel<OrderTimeWindowData>
	{
		private readonly FreezeDelay _freezeDelay;
		
		public OrderTimeWindowModel(OrderTimeWindowData data, ConfigAwards configAwards, 
				WardrobeBonusContainer bonusContainer, FreezeDelay freezeDelay) : base(data)
		{
			_freezeDelay = freezeDelay;
			Order = data.Order;
			LevelAwardIcon = this.CreateProperty(Order.LevelAward.Icon, UpdateTypes.LateUpdated);

			// The green zone is the last cooking level award's percentage plus the wardrobe bonus,
			// as a fraction. For example, 20 plus a bonus of 5 gives (20 + 5) / 100 = 0.25. The
			// award list must be non-empty.
			var lastIndex = configAwards.CookingLevelAwards.Count - 1;
			var cookingLevelAwards = configAwards.CookingLevelAwards[lastIndex];
			float percent = cookingLevelAwards.DurationCookingPercentage;
			IWardrobeBonus orderIncreaseBonus = bonusContainer.GetBonus(ClothesBonusTypes.OrderGreenZoneIncrease);
			float wardrobeIncreasePercent = orderIncreaseBonus.Value;
			GreenZoneLength = (percent + wardrobeIncreasePercent)/100;
		}

		public bool IsFreezeOn => _freezeDelay.IsOn;
		public override bool CanBeClosedWithBack => false;
		public override bool IsClosingWithBackBlocked => false;

		public float DurationLeft
		{
			get
			{
				float durationMax = Order.DurationCookingMax;
				float durationCooking = Order.DurationCooking;

				var left = durationMax - durationCooking;
				// The value is clamped at zero, so an order cooked past its maximum shows an empty
				// timer. For example, a maximum of 30 with 35 cooked gives 0.
				return left > 0 ? left : 0;
			}
		}

		public float DurationMax => Order.DurationCookingMax;

		public float GreenZoneLength { get; private set; }

		public ChangableProperty<Sprite> LevelAwardIcon { get; private set; }
		
		private IOrder Order { get; set; }

		public override void Update()
		{
			base.Update();

			LevelAwardIcon.Value = Order.LevelAward.Icon;
		}
	}
}
