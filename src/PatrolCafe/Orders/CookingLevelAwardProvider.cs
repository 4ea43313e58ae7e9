/*
 * Tracks which cooking award level an order earns as its cooking time grows. It starts at the
 * highest index and can only move down. Thresholds are cumulative percentages of the full cooking
 * time, and the wardrobe bonus widens the top zone.
 */
using PatrolCafe.Config;
using PatrolCafe.Wardrobe;

namespace PatrolCafe.Orders
{
    public class CookingLevelAwardProvider : ICookingLevelAwardProvider
    {
        private readonly ConfigAwards _configAwards;

        private float _maxDurationForLevel;
        private readonly float _bonus;

        public CookingLevelAwardProvider(ConfigAwards configAwards, WardrobeBonusContainer bonusContainer)
        {
            var durationBonus = bonusContainer.GetBonus(ClothesBonusTypes.OrderGreenZoneIncrease);
            _bonus = durationBonus.Value;

            _configAwards = configAwards;
            LevelAwardNum = MaxLevelAwardIndex;
            // The first threshold is the top level's percentage plus the wardrobe bonus.
            _maxDurationForLevel = LevelAward.DurationCookingPercentage + _bonus;
        }

        public CookingLevelAward LevelAward => _configAwards.CookingLevelAwards[LevelAwardNum];
        public int LevelAwardNum { get; private set; }
        private int MaxLevelAwardIndex => _configAwards.CookingLevelAwards.Count - 1;

        /// <summary>
        /// The bonus is subtracted only on the first step down, so it widens the top zone alone.
        /// With percentages of 30 for the second level and 40 for the top, and a bonus of 10, the
        /// top zone ends at 50 and the second zone at 50 + 30 − 10 = 70, the same limit as without
        /// the bonus.
        /// </summary>
        private float BonusSubtraction => LevelAwardNum != MaxLevelAwardIndex - 1 ? 0.0f : _bonus;

        public void SetNormalizedCookingDuration(float normalizedDuration)
        {
            // Converts the 0..1 fraction into percent, so it can be compared with the config
            // percentages.
            normalizedDuration *= 100;
            if (normalizedDuration <= _maxDurationForLevel)
            {
                return;
            }

            // At 100% or more the award drops straight to index 0, without walking through the
            // thresholds.
            if (normalizedDuration >= 100.0f)
            {
                LevelAwardNum = 0;
                return;
            }

            // A single call can step down several levels if the duration jumped past more than one
            // threshold.
            while (normalizedDuration > _maxDurationForLevel && LevelAwardNum != 0)
            {
                LevelAwardNum--;
                _maxDurationForLevel += LevelAward.DurationCookingPercentage - BonusSubtraction;
            }
        }
    }
}
