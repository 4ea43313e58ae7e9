/*
 * Shows the full-version price once. Then, in each late update, it starts the purchase if the view
 * reports a purchase click.
 */
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Ui
{
	public class OfferWindowController : BaseWindowController<OfferWindowModel, OfferWindowView>
	{
		public OfferWindowController(OfferWindowModel model, OfferWindowView view) : base(model, view)
		{
			View.SetFullVersionPrice(Model.FullVersionPrice);
		}

		protected override void LateUpdating()
		{
			base.LateUpdating();
			
			if (View.IsButtonPurchaseClicked)
			{
				Model.LaunchPurchase();
			}
		}
	}
}
