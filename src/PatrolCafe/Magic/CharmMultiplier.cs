/*
 * Factor that is 1 by default and 2 while Charm has switched it on, with a flag telling whether it
 * is currently on.
 */
namespace PatrolCafe.Magic
{
    public class CharmMultiplier
    {
        private const float Multiplier = 2f;

        public CharmMultiplier()
        {
            Value = 1f;
        }

        public float Value { get; private set; }
        public bool IsActive { get; private set; }

        /// <summary>
        /// Only two values are possible: for example, Set(true) gives 2 and Set(false) gives 1,
        /// whatever came before.
        /// </summary>
        public void Set(bool isOn)
        {
            Value = isOn ? Multiplier : 1f;
            IsActive = isOn;
        }
    }
}
