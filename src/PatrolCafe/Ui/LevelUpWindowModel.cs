/*
 * Precomputes everything the level-up window shows, in the constructor. That covers the clothes
 * unlocked at the new level (null means none), the magic icon, and the magic duration and cooldown
 * at that level. The cooldown is reduced by the wardrobe cooldown bonus in seconds. The girl
 * sprite is computed there too. The girls progress only has the girl's level updated once the
 * window starts closing.
 */
using System;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.Magic;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Wardrobe;
using UnityEngine;
using Girls = PatrolCafe.Cafe.Girls.Girls;

namespace PatrolCafe.Ui
{
    public class LevelUpWindowModel : BaseInitableWindowModel<LevelUpWindowData>
    {
        private readonly int _level;
        private readonly Girls _girl;
        private readonly IGirlsProgress _girlsProgress;
        private readonly ClothesInfo _info;
        private readonly GameObject _magicIconPrefab;

        public LevelUpWindowModel(
            LevelUpWindowData levelUpWindowData,
            ConfigMagic configMagic,
            ConfigGirlsLevels configGirlsLevels,
            IGirlsProgress girlsProgress,
            WardrobeBonusContainer bonusContainer,
            ConfigClothes configClothes)
            : base(levelUpWindowData)
        {
            _level = levelUpWindowData.Level;
            _girl = levelUpWindowData.Girl;
            _girlsProgress = girlsProgress;

            var magicCooldownReductionBonus = bonusContainer.GetBonus(ClothesBonusTypes.MagicCooldown);
            var reductionTime = magicCooldownReductionBonus.Value;
            // The bonus is subtracted as an exact TimeSpan with no rounding. Example: a 90 s
            // cooldown with a bonus of 2.3 gives 87.7 s.
            var reductionTimeSpan = TimeSpan.FromSeconds(reductionTime);

            // A null result means no clothes unlock at this level, and IsNewClothesUnlocked then
            // reports false.
            _info = configClothes.GetGirlClothesByLevel(_level, _girl);
            _magicIconPrefab = configMagic.GetMagicIconPrefab(_girl).Icon;
            MagicDuration = configMagic.GetTotalSpan(_girl, MagicRecord.Action, _level);
            MagicCooldown = configMagic.GetTotalSpan(_girl, MagicRecord.CoolDown, _level) - reductionTimeSpan;
            Sprite = configGirlsLevels.GetGirlSprite(_girl);
        }
        
        public override bool CanBeClosedWithBack => true;
        public override bool IsClosingWithBackBlocked => false;
        public int Level => _level;
        public bool IsNewClothesUnlocked => _info != null;
        public TimeSpan MagicDuration { get; private set; }
        public TimeSpan MagicCooldown { get; private set; }
        public GameObject MagicIconPrefab => _magicIconPrefab;
        public ClothesInfo ClothesInfo => _info;
        public Sprite Sprite { get; private set; }

        public override void Update()
        {
            base.Update();

            if (State == WindowStates.StartingToClose)
            {
                // The girl's stored level is updated only when the window starts closing, not
                // while it is displayed.
                _girlsProgress.UpdateGirlLevel(_girl);
            }
        }
    }
}
