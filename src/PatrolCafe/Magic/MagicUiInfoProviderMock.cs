/*
 * Provider that reports every girl as unlocked with both fractions at 1, whatever the game state.
 */
using PatrolCafe.Cafe.Girls;

namespace PatrolCafe.Magic
{
    public class MagicUiInfoProviderMock : IMagicUiInfoProvider
    {
        public MagicUiInfo GetMagicInfo(Girls girl)
        {
            return new MagicUiInfo(cooldownValue: 1f, actionValue: 1f, isBlockedByPurchase: false);
        }
    }
}
