/*
 * Tracks how close one girl's gift is. Each Update measures the time since her last gift call as a
 * fraction of the configured gift period, clamped to 0..1. HasGift turns true only when that
 * fraction reaches 1.
 */
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Cafe.Girls
{
    public class GirlGiftModel : BaseModelWithProperties
    {
        private readonly ConfigGirls _configGirls;
        private readonly IGirlsProgress _girlsProgress;
        private readonly ITimeProvider _timeProvider;

        public GirlGiftModel(ConfigGirls configGirls, IGirlsProgress girlsProgress, ITimeProvider timeProvider, Girls girl)
        {
            _configGirls = configGirls;
            _girlsProgress = girlsProgress;
            _timeProvider = timeProvider;
            Girl = girl;
            HasGift = CreateProperty<bool>(UpdateTypes.LateUpdated);
        }

        public ChangableProperty<bool> HasGift { get; private set; }
        public float GiftProgress { get; private set; }
        public Girls Girl { get; set; }

        public override void Update()
        {
            base.Update();
            CheckGift();
        }

        private void CheckGift()
        {
            var giftCallTime = _girlsProgress.GetLastGiftCallTime(Girl);
            var nextGiftCallTime = giftCallTime + _configGirls.GiftPeriodSpan;
            var now = _timeProvider.Now;

            var ticksFromCallGift = (now - giftCallTime).Ticks;
            // The period in ticks is just GiftPeriodSpan. With a 4-hour period, 3 hours elapsed
            // gives 0.75 and no gift, 5 hours clamps to 1 and sets HasGift, and a call time in the
            // future clamps to 0.
            var ticksPeriod = (nextGiftCallTime - giftCallTime).Ticks;

            GiftProgress = Mathf.Clamp01((float) ticksFromCallGift / ticksPeriod);

            HasGift.Value = GiftProgress == 1f;
        }
    }
}
