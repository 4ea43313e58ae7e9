/*
 * Builds the MagicUiInfo for one girl. It combines purchase state from ConfigPurchase and
 * IPurchaseInfoProvider with the fractions MagicsModel last wrote into that girl's MagicDuration.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.Purchasing;

namespace PatrolCafe.Magic
{
    public class MagicUiInfoProvider : IMagicUiInfoProvider
    {
        private readonly IMagicsModel _magicsModel;
        private readonly ConfigPurchase _configPurchase;
        private readonly IPurchaseInfoProvider _purchaseInfoProvider;

        public MagicUiInfoProvider(IMagicsModel magicsModel, ConfigPurchase configPurchase, IPurchaseInfoProvider purchaseInfoProvider)
        {
            _magicsModel = magicsModel;
            _configPurchase = configPurchase;
            _purchaseInfoProvider = purchaseInfoProvider;
        }

        public MagicUiInfo GetMagicInfo(Girls girl)
        {
            var isLockedGirl = _configPurchase.UnlockableGirls.Contains(girl);
            var isPurchased = _purchaseInfoProvider.IsFullVersionPurchased;
            // A girl is blocked only if she is in the unlockable list and the full version is not
            // bought. A listed girl with the purchase done, or an unlisted girl, is not blocked.
            var isBlocked = isLockedGirl && !isPurchased;

            // The fractions are those from the most recent MagicsModel Update, -1 for unavailable
            // girls.
            var girlMagicDuration = _magicsModel.GetMagicDuration(girl);
            var cooldownValue = girlMagicDuration.NormalizedCooldownValue;
            var actionValue = girlMagicDuration.NormalizedActionValue;

            return new MagicUiInfo(isBlocked, actionValue, cooldownValue);
        }
    }
}
