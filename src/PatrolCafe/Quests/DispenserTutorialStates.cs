/*
 * Dispenser tutorial steps from None (0) through waiting for the machine, its start, the progress
 * fader and the dropped ingredient, to waiting for cooking to finish.
 */
using DRARITEC.MVC;
using PatrolCafe.Config.Quests;
using PatrolCafe.Cafe;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines;
using PatrolCafe.Machines.Dispenser;
using PatrolCafe.Orders;
using PatrolCafe.Ui;

namespace PatrolCafe.Quests
{
    public enum DispenserTutorialStates : int
    {
        None,
        WaitForMachineInKithcen,
        WaitForDispenserStart,
        DispenserProgressFader,
        DispenserDropIngredient,
        WaitForDispenserCompleteCooking,
    }
}
