using DRARITEC.MVC;

namespace PatrolCafe.Ui
{
	public class ParentalWindowController : BaseWindowController<ParentalWindowModel, ParentalWindowView>
	{
		public ParentalWindowController(ParentalWindowModel model, ParentalWindowView view) : base(model, view)
		{
			// Passes the last index because Random.Range with ints excludes its maximum, so the
			// final button is never chosen.
			Model.SetIndex(View.ButtonsCount - 1);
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
