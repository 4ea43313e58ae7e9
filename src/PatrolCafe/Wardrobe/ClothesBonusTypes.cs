/*
 * Kinds of bonus that clothes can carry, with None as the zero value.
 */
namespace PatrolCafe.Wardrobe {
  public enum ClothesBonusTypes {
    None,

    OrderGreenZoneIncrease,
    OrderMoneyAwardAddition,
    MagicCooldown,
    OrderDurationSpeed,
    Experience
  }
}
