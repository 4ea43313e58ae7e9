/*
 * On each update, copies the trail model's accumulated horizontal offset into the view, so the
 * trail texture scrolls as the model advances.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Machines.Freezer
{
	public class FreezerTrailController : BaseController<FreezerTrailModel, FreezerTrailView>
	{
		public FreezerTrailController( FreezerTrailView view, FreezerTrailModel model )
			: base( model, view )
		{
		}

		protected override void Updated()
		{
			base.Updated();
			View.SetOffset( Model.XOffset );
		}
	}
}
