/*
 * Named places a kitchen girl can stand; None is 0, the unset default.
 */
namespace PatrolCafe.Kitchen
{
    public enum KitchenGirlPlaceTypes : int
    {
        None,
        Ready,
        AtTable,
        Gone,
        Centered
    }
}
