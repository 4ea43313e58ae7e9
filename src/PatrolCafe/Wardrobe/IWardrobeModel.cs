/*
 * Changes the dress or hair of a given girl using ClothesTypes.
 */
using PatrolCafe.Cafe.Girls;

namespace PatrolCafe.Wardrobe {
  public interface IWardrobeModel {
    void UpdateDress(Girls girl, ClothesTypes dress);
    void UpdateHair(Girls girl, ClothesTypes hair);
  }
}
