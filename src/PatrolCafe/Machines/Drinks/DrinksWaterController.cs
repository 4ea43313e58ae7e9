/*
 * Relays the water model to the view: colour on update, fill level every late update, and the band
 * centre only when it changes, resetting its change flag so each change is sent once.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Machines.Drinks
{
	public class DrinksWaterController : OldBaseController<DrinksWaterModel, DrinksWaterView>
	{
		public DrinksWaterController(DrinksWaterView view) : base(view)
		{
		}

		public override void SetModel(IModel model)
		{
			base.SetModel(model);
			Model.Init();
		}

		protected override void Updated()
		{
			base.Updated();
			
			View.SetWaterColor(Model.WaterColor);
		}

		protected override void LateUpdated()
		{
			base.LateUpdated();
			View.SetWaterLevel(Model.NormalizedWaterLevel);
			
			if (Model.NormalizedLevelY.IsChanged)
			{
				View.SetLevelY(Model.NormalizedLevelY.Value);
				Model.NormalizedLevelY.Reset();
			}
		}
	}
}
