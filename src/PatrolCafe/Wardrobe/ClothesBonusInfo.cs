/*
 * Immutable pairing of a clothes type with the bonus value it grants, which WardrobeBonus uses to
 * look up per-dress amounts.
 */
namespace PatrolCafe.Wardrobe
{
    public struct ClothesBonusInfo
    {
        readonly ClothesTypes _clothesType;
        readonly int _bonusValue;

        public ClothesBonusInfo(ClothesTypes clothesType, int bonusValue)
        {
            _clothesType = clothesType;
            _bonusValue = bonusValue;
        }

        public ClothesTypes ClothesType => _clothesType;
        public int Value => _bonusValue;
    }
}
