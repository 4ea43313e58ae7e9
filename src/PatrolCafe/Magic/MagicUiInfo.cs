/*
 * Value passed to progress views: the action and cooldown fractions, plus whether the magic is
 * locked behind the full-version purchase. The setters are private, so values are fixed at
 * construction.
 */
namespace PatrolCafe.Magic
{
    public struct MagicUiInfo
    {
        public MagicUiInfo(bool isBlockedByPurchase, float actionValue, float cooldownValue)
        {
            NormalizedActionValue = actionValue;
            NormalizedCooldownValue = cooldownValue;
            IsBlockedByPurchase = isBlockedByPurchase;
        }

        public float NormalizedActionValue { get; private set; }

        public float NormalizedCooldownValue { get; private set; }

        public bool IsBlockedByPurchase { get; private set; }
    }
}
