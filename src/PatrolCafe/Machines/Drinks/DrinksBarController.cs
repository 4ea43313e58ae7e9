/*
 * Connects the bar model and view. The model's maximum comes from the view's slider, jet colour is
 * pushed on update, and each late update sends progress to the view and copies the view's
 * tween-complete flag back.
 */
using DRARITEC.MVC;
using PatrolCafe.Config;

namespace PatrolCafe.Machines.Drinks
{
	public class DrinksBarController : OldBaseController<DrinksBarModel, DrinksBarView>
	{
		public DrinksBarController(ConfigDrinks configDrinks, DrinksBarView view) : base(view)
		{
			View.Init(configDrinks);
		}

		public override void SetModel(IModel model)
		{
			base.SetModel(model);
			
			Model.Init(View.MaxValue);
		}

		protected override void Updated()
		{
			base.Updated();
			
			View.UpdateJetColor(Model.JetColor);
		}

		protected override void LateUpdating()
		{
			base.LateUpdating();

			View.UpdateBar(Model.Progress);
			Model.SetBarTweenComplete(View.IsBarTweenComplete);
		}
	}
}
