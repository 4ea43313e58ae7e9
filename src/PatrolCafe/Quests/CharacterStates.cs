/*
 * Two state enums for the character quest: the quest's own steps from BeforeStart onward, and the
 * tutorial steps within it; each starts at 0, so an unset field means BeforeStart or None.
 */
namespace PatrolCafe.Quests
{
    public enum CharacterQuestStates : int
    {
        BeforeStart,
        AwaitGuestOrder,
        BeforeOrderShowing,
        AfterOrderShowing,
        AfterOrderAccepted,
        AfterAwardTaken,
        Completing,
        AwaitAllStandartGuests
    }

    public enum CharactersTutorialStates : int
    {
        None,
        FaderOnMagicDish,
        WaitingEnterKitchen,
        WaitingLeaveKitchen,
        MagicWaitingForAddBtnClicked,
        MagicWaitingForMainBtnClicked,
        MagicWaitingCompleted,
        AfterFaderOnMagicDish,
        WaitingForMachine,
    }
}
