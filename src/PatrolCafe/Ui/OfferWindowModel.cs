/*
 * Holds the full-version price, read once at construction, and starts the purchase on request. On
 * each update, it closes the window if the window is open and the purchase info reports the full
 * version as bought.
 */
using DRARITEC.MVC;
using PatrolCafe.Purchasing;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.Ui
{
	public class OfferWindowModel : BaseWindowModel
	{
		private readonly IPurchaseLauncher _purchaseLauncher;
		private readonly IPurchaseInfoProvider _purchaseInfoProvider;
		
		public OfferWindowModel(IPurchaseLauncher purchaseLauncher, IPurchaseInfoProvider purchaseInfoProvider)
		{
			_purchaseLauncher = purchaseLauncher;
			_purchaseInfoProvider = purchaseInfoProvider;

			FullVersionPrice = purchaseInfoProvider.FullVersionPrice;
		}
		
		public override bool CanBeClosedWithBack => true;
		public override bool IsClosingWithBackBlocked => false;
		
		public string FullVersionPrice { get; private set; }
		
		public override void Update()
		{
			base.Update();

			CheckPurchased();
		}

		public void LaunchPurchase()
		{
			_purchaseLauncher.LaunchPurchaseFullVersion(false);
		}

		private void CheckPurchased()
		{
			// This is checked on every update, so a purchase that finishes later, away from the
			// click, still closes the window.
			if (State == WindowStates.Opened && _purchaseInfoProvider.IsFullVersionPurchased)
			{
				Close();
			}
		}
	}
}
