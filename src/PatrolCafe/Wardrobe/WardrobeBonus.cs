/*
 * Tracks one bonus type. Its value grows by a fixed share of a dress's configured amount for each
 * girl wearing a suitable dress, capped at that amount and floored at zero.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config;

namespace PatrolCafe.Wardrobe
{
    public class WardrobeBonus : IWardrobeBonus
    {
        readonly List<ClothesBonusInfo> _bonusInfos;
        readonly float _baseCoeff;

        float _bonusDefaultValue;

        public ClothesBonusTypes BonusType { get; private set; }
        public float Value { get; private set; }

        public WardrobeBonus(ClothesBonusTypes bonusType, float baseCoeff, ConfigClothes configClothes)
        {
            BonusType = bonusType;
            _baseCoeff = baseCoeff;
            _bonusInfos = configClothes.GetBonusInfos(bonusType);
        }

        public bool IsSuitable(ClothesTypes dress)
        {
            return _bonusInfos.Exists(x => x.ClothesType == dress);
        }

        public void AddPartialBonus(ClothesTypes dress)
        {
            _bonusDefaultValue = GetDefaultBonusValue(dress);

            // With baseCoeff 0.25 and a configured amount of 20, each call adds 5, and the fourth
            // call reaches the cap of 20.
            Value += _baseCoeff * _bonusDefaultValue;

            if (Value > _bonusDefaultValue)
            {
                Value = _bonusDefaultValue;
            }
        }

        public void SubtractPartialBonus()
        {
            // Uses the amount stored by the latest AddPartialBonus, not the amount for the dress
            // being taken off.
            Value -= _baseCoeff * _bonusDefaultValue;

            if (Value < 0)
            {
                Value = 0;
            }
        }

        int GetDefaultBonusValue(ClothesTypes dress)
        {
            // An unlisted dress yields the default struct, so its amount is 0.
            return _bonusInfos.FirstOrDefault(x => x.ClothesType == dress).Value;
        }
    }
}
