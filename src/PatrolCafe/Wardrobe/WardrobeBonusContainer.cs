/*
 * Keeps one shared bonus object per bonus type and records which of them each girl currently
 * contributes to. When a girl changes dress, UpdateBonus withdraws her share from her current
 * bonus and adds it to the first bonus suitable for the new dress, falling back to None.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Girls;

namespace PatrolCafe.Wardrobe
{
    public class WardrobeBonusContainer
    {
        List<IWardrobeBonus> _bonusInfos;
        Dictionary<Girls, IWardrobeBonus> _currentBonuses;

        public WardrobeBonusContainer(WardrobeBonusFactory bonusFactory)
        {
            InitBonusInfos(bonusFactory);
            InitCurrentBonuses();
        }

        public void UpdateBonus(Girls girl, ClothesTypes dress)
        {
            var bonus = _currentBonuses[girl];
            bonus.SubtractPartialBonus();

            bonus = GetBonus(dress);
            bonus.AddPartialBonus(dress);

            _currentBonuses[girl] = bonus;
        }

        public IWardrobeBonus GetBonus(ClothesBonusTypes bonusType)
        {
            return _bonusInfos.Find(x => x.BonusType == bonusType);
        }

        void InitBonusInfos(WardrobeBonusFactory bonusFactory)
        {
            _bonusInfos = new List<IWardrobeBonus>();

            // The coefficient is one over the number of Girls values minus one: with 5 values it
            // is 0.25, and with a single value it is 0.
            var girlsCount = Enum.GetValues(typeof(Girls)).Length - 1;
            var baseCoeff = girlsCount == 0 ? 0 : 1f / girlsCount;

            foreach (ClothesBonusTypes bonusType in Enum.GetValues(typeof(ClothesBonusTypes)))
            {
                var bonus = bonusFactory.Create(bonusType, baseCoeff);
                _bonusInfos.Add(bonus);
            }
        }

        void InitCurrentBonuses()
        {
            _currentBonuses = new Dictionary<Girls, IWardrobeBonus>();

            // Every girl starts on the None bonus, so her first UpdateBonus subtracts from None.
            var defaultBonus = GetBonus(ClothesBonusTypes.None);

            foreach (Girls girl in Enum.GetValues(typeof(Girls)))
            {
                _currentBonuses.Add(girl, defaultBonus);
            }
        }

        IWardrobeBonus GetBonus(ClothesTypes dress)
        {
            var bonus = _bonusInfos.FirstOrDefault(x => x.IsSuitable(dress));

            return bonus ?? GetBonus(ClothesBonusTypes.None);
        }
    }
}
