/*
 * Grants experience for a finished order. At the last level it does nothing. Otherwise it adds the
 * config reward plus the rounded-up wardrobe bonus to the current experience. If the total meets
 * the requirement for the current level, it raises the level and passes the surplus to
 * IncreaseExp. If not, it passes the reward and bonus.
 */
using DRARITEC.Audio;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Ui;
using PatrolCafe.Wardrobe;
using UnityEngine;

namespace PatrolCafe.Orders
{
    public class LevelHandler
    {
        private readonly IGirlsProgress _girlsProgress;
        private readonly ConfigGirlsLevels _configGirlsLevels;

        private LevelUpWindowController _levelUpWindowController;
        private readonly IWardrobeBonus _experienceBonus;

        public LevelHandler(IGirlsProgress girlProgress, ConfigGirlsLevels configGirlsLevels, WardrobeBonusContainer bonusContainer)
        {
            _girlsProgress = girlProgress;
            _configGirlsLevels = configGirlsLevels;

            _experienceBonus = bonusContainer.GetBonus(ClothesBonusTypes.Experience);
        }

        public void HandleExp()
        {
            var level = _girlsProgress.Level;

            var isLastLevel = _configGirlsLevels.IsLastLevel(level);
            if (isLastLevel)
            {
                return;
            }

            // The bonus is rounded up, so 2.1 becomes 3.
            var experienceBonus = Mathf.CeilToInt(_experienceBonus.Value);
            var girlTotalExp = _girlsProgress.Experience + _configGirlsLevels.ExpReward + experienceBonus;
            var requiredForLevelUpExp = _configGirlsLevels.GetRequiredExp(level);
            // With 80 experience, a reward of 30, no bonus and 100 required, the surplus is 10:
            // the level goes up once and IncreaseExp receives 10. This happens once per call, even
            // if the surplus also covers the next level.
            var overflowedLevelExp = girlTotalExp - requiredForLevelUpExp;
            if (overflowedLevelExp >= 0)
            {
                _girlsProgress.IncreaseLevel();
                _girlsProgress.IncreaseExp(overflowedLevelExp);
            }
            else
            {
                _girlsProgress.IncreaseExp(_configGirlsLevels.ExpReward + experienceBonus);
            }
        }
    }
}
