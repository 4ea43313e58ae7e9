/*
 * Decides whether the HUD offers the full-version purchase. The offer shows only when the full
 * version isn't bought and the configured offer quest is complete; both are checked once, at
 * construction. Update then hides the offer as soon as a purchase is seen, and nothing turns it
 * back on. LauchPurchase starts the full-version purchase through the launcher.
 */
using DRARITEC.MVC;
using PatrolCafe.Config;
using PatrolCafe.Purchasing;
using PatrolCafe.PlayerProgress;

namespace PatrolCafe.Ui
{
    public class CafeHudPurchaseModel : IModel
    {
        private readonly IPurchaseInfoProvider _purchaseInfoProvider;
        private readonly IPurchaseLauncher _purchaseLauncher;

        public CafeHudPurchaseModel(IPurchaseInfoProvider purchaseInfoProvider, 
                                    IPurchaseLauncher purchaseLauncher,
                                    ConfigPurchase configPurchase,
                                    IQuestsProgress questProgress)
        {
            _purchaseInfoProvider = purchaseInfoProvider;
            _purchaseLauncher = purchaseLauncher;

            bool isFullVersionPurchased = _purchaseInfoProvider.IsFullVersionPurchased;
            var offerQuestId = configPurchase.OfferQuestId;
            var isQuestCompleted = questProgress.IsQuestCompleted(offerQuestId);

            ShowPurchaseView = !isFullVersionPurchased && isQuestCompleted;
        }

        public bool ShowPurchaseView { get; private set; }

        public void Update()
        {
            CheckIsPurchased();
        }

        public void LateUpdate()
        {
        }

        public void LauchPurchase()
        {
            _purchaseLauncher.LaunchPurchaseFullVersion(false);
        }

        private void CheckIsPurchased()
        {
            // Once the offer is hidden there is nothing left to check, and a quest completed after
            // construction does not show the offer on this instance.
            if (!ShowPurchaseView)
            {
                return;
            }

            if (_purchaseInfoProvider.IsFullVersionPurchased)
            {
                ShowPurchaseView = false;
            }
        }
    }
}
