/*
 * Magic bound to the girl Snejka. Alongside the base effect, it raises or clears the injected
 * FreezeDelay flag. Anything that holds the same FreezeDelay instance can read IsOn to learn
 * whether the freeze is running.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Time;
using PatrolCafe.Wardrobe;

namespace PatrolCafe.Magic
{
    public class Freeze : BaseMagic
    {
        private readonly FreezeDelay _freezeDelay;

        public Freeze(ConfigMagic config, ITimeProvider timeProvider, MagicProgress progress, IGirlsProgress girlsProgress, FreezeDelay freezeDelay, WardrobeBonusContainer bonusContainer) : base(config, timeProvider, progress, girlsProgress, bonusContainer)
        {
            _freezeDelay = freezeDelay;
            MagicSound = DRARITEC.Audio.Sound.MagicSnow;
        }

        public sealed override Girls Girl => Girls.Snejka;

        /// <summary>
        /// The flag mirrors isOn exactly, so it is true only between activation and deactivation.
        /// </summary>
        protected override void ApplyEffect(bool isOn)
        {
            base.ApplyEffect(isOn);
            _freezeDelay.SetOn(isOn);
        }
    }
}
