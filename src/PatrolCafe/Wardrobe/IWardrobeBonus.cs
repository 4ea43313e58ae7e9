/*
 * Clothes bonus: a type and a value, a suitability check per dress, and partial amounts that are
 * added or subtracted.
 */
namespace PatrolCafe.Wardrobe {
  public interface IWardrobeBonus {
    ClothesBonusTypes BonusType { get; }
    float Value { get; }

    bool IsSuitable(ClothesTypes dress);

    void AddPartialBonus(ClothesTypes dress);
    void SubtractPartialBonus();
  }
}
