/*
 * States of the kitchen model, from Idle through machine moves, camera moves and play to
 * OrderIsReady; Idle is 0, the default.
 */
namespace PatrolCafe.Kitchen
{
    public enum KitchenModelStates : int
    {
        Idle,
        ChangingMachines,
        MovingMachineToCentre,
        MovingCameraToMachine,
        PlayingMachine,
        MachineCooked,
        ChangingMachineInFocus,
        MovingCameraAwayFromMachine,
        OrderIsReady
    }
}
