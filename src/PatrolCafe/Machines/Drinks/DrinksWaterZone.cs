/*
 * Water-level zones of the drinks machine; Red is 0 and the unset default.
 */
namespace PatrolCafe.Machines.Drinks
{
    public enum DrinksWaterZone : int
    {
        Red,
        Yellow,
        Green
    }
}
