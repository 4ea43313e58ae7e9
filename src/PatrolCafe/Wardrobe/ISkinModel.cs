/*
 * Dress and hair state: each clothes choice is paired with its SkinInfo and changed through
 * UpdateDress or UpdateHair.
 */
using PatrolCafe.Cafe.Girls;

namespace PatrolCafe.Wardrobe {
  public interface ISkinModel {
    ClothesTypes Dress { get; }
    ClothesTypes Hair { get; }
    SkinInfo DressSkin { get; }
    SkinInfo HairSkin { get; }

    void UpdateDress(ClothesTypes dress);
    void UpdateHair(ClothesTypes hair);
  }
}
