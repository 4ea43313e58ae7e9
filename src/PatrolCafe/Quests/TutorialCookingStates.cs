/*
 * Steps of the cooking tutorial, declared from the guest walking in, through taking the order, the
 * bakery and drinks machines, giving the order and collecting the award, to later machine and
 * ingredient steps; None is 0, the unset default. Values follow declaration order, so inserting a
 * member renumbers every later one.
 */
namespace PatrolCafe.Quests
{
    public enum TutorialCookingStates : int
    {
        None,
        GuestWalking,
        GuestReadyToOrder,
        PointReadyToOrder,
        FaderOnOrderBubble,
        PointOnOrderBubble,
        ShowingOrder,
        PointOnEnterKitchen,
        EnteredKitchen,
        PointToFirstMachine,
        ChoseFirstMachine,
        PointOnBakery,
        PointOnBakeryOff,
        BakeryFirstClicked,
        BakeryLoweredInYellow,
        BakeryShowingTemperatureIndicator,
        BakeryWaitingCompleted,
        PointToSecondMachine,
        ChoseSecondMachine,
        PointOnDrinks,
        DrinksEntered,
        PointToDrinksNeedPullHarder,
        DrinksWaitingForResult,
        PointOnDrinksDrop,
        DrinksWaitingForDrop,
        DrinksWaitingCompleted,
        PointOnGivingOrderToGuest,
        WaitingForGivingOrderToGuest,
        PointOnAwardBubbleClicked,
        WaitingForAwardBubbleClicked,
        WaitingForTakeAward,
        WaitingForCleaningTable,
        WaitingForAdditionalGuestsAwarded,
        WaitingForMachine,
        PointOnMachineTutorialPass,
        WaitingForNextIngredientClick,
    }
}
