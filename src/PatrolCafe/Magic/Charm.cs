/*
 * Magic bound to the girl Aloynka. On top of the base effect, it switches the injected
 * CharmMultiplier to 2 while the magic is on and back to 1 when it turns off. Any other holder of
 * that same CharmMultiplier instance sees the change.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Time;
using PatrolCafe.Wardrobe;

namespace PatrolCafe.Magic
{
    public class Charm : BaseMagic
    {
        private readonly CharmMultiplier _charmMultiplier;

        public Charm(ConfigMagic config, ITimeProvider timeProvider, MagicProgress progress, IGirlsProgress girlsProgress, CharmMultiplier charmMultiplier, WardrobeBonusContainer bonusContainer) : base(config, timeProvider, progress, girlsProgress, bonusContainer)
        {
            _charmMultiplier = charmMultiplier;
            MagicSound = DRARITEC.Audio.Sound.MagicReward;
        }

        public sealed override Girls Girl => Girls.Aloynka;

        /// <summary>
        /// The base effect runs first, then the multiplier follows isOn: Value becomes 2 on
        /// activation and returns to 1 on deactivation.
        /// </summary>
        protected override void ApplyEffect(bool isOn)
        {
            base.ApplyEffect(isOn);
            _charmMultiplier.Set(isOn);
        }
    }
}
