/*
 * On each update, pushes the girl model's position, dress and hair, with their skin info, into the
 * view, so the view follows the model.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Kitchen
{
	public class KitchenGirlController : BaseController<IKitchenGirlModel, IKitchenGirlView>
	{
		public KitchenGirlController(IKitchenGirlModel model, IKitchenGirlView view) : base(model, view)
		{
		}

		protected override void Updating()
		{
			base.Updating();

			View.SetPosition(Model.Position);
			View.SetDress(Model.Dress, Model.DressSkin);
			View.SetHair(Model.Hair, Model.HairSkin);
		}
	}
}
