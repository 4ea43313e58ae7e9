/*
 * Pushes the day summary from DayCompleteWindowModel into the view once, at construction. It sets
 * the day, then the money, then every magic ingredient count, and adds the magic item only when
 * the day produced one.
 */
using UnityEngine;
using ModestTree;
using PatrolCafe.Config;
using PatrolCafe.Kitchen;
using PatrolCafe.PlayerProgress;

namespace PatrolCafe.Ui
{
	public class DayCompleteWindowController : BaseWindowController<DayCompleteWindowModel, DayCompleteWindowView>
	{
		public DayCompleteWindowController(DayCompleteWindowModel model, DayCompleteWindowView view) : base(model, view)
		{
			View.SetDay(Model.Day);
			View.SetMoney(Model.Money);
			
			Model.GetMagicIngredientViews()
			     .ForEach(i => View.InitMagicIngredient(i));

			if (Model.HasMagicItem)
				View.InitMagicItem(Model.GetMagicItemView());
		}
	}

	/// <summary>
	/// Carries the finished day number into DayCompleteWindowModel.
	/// </summary>
	public class DayComleteWindowData : BaseWindowData
	{
		public int Day { get; private set; }
		
		public DayComleteWindowData(int day)
		{
			Day = day;
		}
	}
}
