using DRARITEC.MVC;

namespace PatrolCafe.Ui
{
	public class ParentalWindowController : BaseWindowController<ParentalWindowModel, ParentalWindowView>
	{
		public ParentalWindowController(ParentalWindowModel model, ParentalWindowView view) : base(model, view)
		{
			// Random.Range with ints excludes its maximum, so the count lets every button be chosen.
			Model.SetIndex(View.ButtonsCount);
			View.SetTargetIndex(Model.TargetIndex, Model.DurationStr);
		}

		protected override void LateUpdating()
		{
			base.LateUpdating();
			
			// Read in LateUpdating, after the button flags have been updated by pointer events.
			Model.SetButtonIndexes(View.DownButtonIndexes);
		}
	}
}
