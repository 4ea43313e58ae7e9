/*
 * Clothing identifiers with pinned values from 1 to 8, so reordering the entries keeps their
 * numbers.
 */
namespace PatrolCafe.Wardrobe {
  public enum ClothesTypes {
    None,
    Base = 1,
    RusEthnic = 2,
    Candyland = 3,
    Witch = 4,
    Pullover = 5,
    Waitress1 = 6,
    Waitress2 = 7,
    Waitress3 = 8
  }
}
