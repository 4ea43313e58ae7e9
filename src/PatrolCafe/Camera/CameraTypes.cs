/*
 * Camera kinds; None is 0, the default value.
 */
namespace PatrolCafe.Camera
{
    public enum CameraTypes
    {
        None,
        Cafe,
        Kitchen,
        KitchenFocusedOnMachine
    }
}
