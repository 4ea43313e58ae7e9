/*
 * Freezer tutorial steps, from waiting in the kitchen to waiting for completion; None is 0.
 */
namespace PatrolCafe.Quests
{
    public enum TutorialFreezerStates : int
    {
        None,
        WaitInKitchen,
        WaitForStart,
        WaitForIngredient,
        WaitForButtonClicked,
        WaitForIndicator,
        WaitForCompleted,
    }
}
