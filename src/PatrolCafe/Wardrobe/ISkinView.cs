/*
 * Applies a dress or hair choice together with its SkinInfo.
 */
namespace PatrolCafe.Wardrobe {
  public interface ISkinView {
    void SetDress(ClothesTypes dress, SkinInfo skinInfo);
    void SetHair(ClothesTypes hair, SkinInfo skinInfo);
  }
}
