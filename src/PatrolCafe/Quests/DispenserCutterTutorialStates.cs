/*
 * Steps of a dispenser and fruit cutter tutorial, dispenser steps declared first and cutter steps
 * last; None is 0, the unset default.
 */
namespace PatrolCafe.Quests
{
    public enum DispenserCutterTutorialStates : int
    {
        None,
        WaitForMachineInKithcen,
        WaitForDispenserStart,
        WaitForDispenserProgressFader,
        WaitForDispenserDropIngredient,
        WaitForDispenserCompleteCooking,
        WaitForFruitcutterStart,
        WaitForFruitcutterSlicing,
        WaitForFruitcutterFirstSliceDialog,
    }
}
