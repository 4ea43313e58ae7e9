/*
 * Named positions a machine can take in the kitchen; None is 0.
 */
namespace PatrolCafe.Kitchen
{
    public enum KitchenPlaceTypes : int
    {
        None,
        MachineStart,
        MachineOnTable,
        MachineCentre,
        MachineHidden,
    }
}
