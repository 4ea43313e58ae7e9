/*
 * Room unlock tutorial steps; with no None member, the zero default is UnlockDialog.
 */
namespace PatrolCafe.Quests
{
    public enum TutotorialUnlockRoomStates : int
    {
        UnlockDialog,
        UnlockMarkReadyToClick,
        UnlockWindowAppear,
        UnlockWindowAppearDialog,
        UnlockButtonReadyToClick,
        UnlockAdvantagesDescribe,
        NewGuestsDescriptionDialog,
        Complete
    }
}
