/*
 * Per-girl snapshot of a magic's progress: action and cooldown fractions, plus whether a cast is
 * currently possible. MagicsModel rewrites it after each magic's Update. It writes -1 for both
 * fractions when the girl is unavailable.
 */
using PatrolCafe.Cafe.Girls;

namespace PatrolCafe.Magic
{
    public class MagicDuration
    {
        public MagicDuration(Girls girl)
        {
            Girl = girl;
        }

        public float NormalizedActionValue { get; private set; }
        public float NormalizedCooldownValue { get; private set; }
        public Girls Girl { get; private set; }

        public bool IsAvailable { get; private set; }

        /// <summary>
        /// Both fractions are overwritten together and are not range-checked, so -1 passes through
        /// unchanged.
        /// </summary>
        public void SetNormalizedValues(float normalizedActionValue, float normalaizedCooldownVlue)
        {
            NormalizedActionValue = normalizedActionValue;
            NormalizedCooldownValue = normalaizedCooldownVlue;
        }

        public void SetIsAvailable(bool isAvailable)
        {
            IsAvailable = isAvailable;
        }
    }
}
