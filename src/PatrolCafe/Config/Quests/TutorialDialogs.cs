/*
 * Names each tutorial dialog step as a fixed integer, grouped by the quest it belongs to. Every
 * value is set explicitly, so the numbers, not the declaration order, decide which step an int
 * converts to.
 */
namespace PatrolCafe.Config.Quests
{
    public enum TutorialDialogs : int
    {
        /// <summary>
        /// Zero is the enum default, so an unset field or default(TutorialDialogs) reads as None.
        /// </summary>
        None = 0,

        // quest 1
        WithBubbleOrder = 1,
        BeforeBubbleOrderClick = 2,
        OnTakeOrderWindow = 3,

        OnKitchenEnter = 4,
        FirstMachineClick = 5,

        // quest 2
        BakeryFirstClick = 6,
        BakeryContinueClick = 7,
        BakeryCompleted = 8,

        // quest 3
        SecondMachineClick = 9,
        DrinksEntered = 10,
        DrinksNeedToPullHarder = 11,
        DrinksDropArm = 12,
        DrinksCompleted = 13,

        // quest 4
        GiveOrderToGuest = 14,
        BeforeBubbleAwardClick = 15,
        OnAwardWindow = 16,
        TrySomeMoreYourself = 17,

        // quest 5.1
        AfterBubbleFader = 18,
        MagicMachineAwait = 19,
        MagicMachineEntered = 20,
        MagicMachineAddIngredient = 21,
        MagicMachineLastIngredient = 22,
        MagicMachineMainBtn = 23,
        MagicMachineCompleted = 24,

        // quest 6
        WhenUnlockMarkAppear = 30,
        BeforeUnlockMarkClick = 31,
        OnUnlockWindowAppear = 32,
        BeforeUnlockButtonClick = 33,
        UnlockAdvantages = 34,
        NewGuestDescription = 35,

        // quest 5.2
        DispenserStartingInKitchen = 36,
        /// <summary>
        /// Quest 5.2 starts at 36, after quest 6's values 30 to 35, so numeric order doesn't follow
        /// quest numbering; 25 to 29 are left unassigned.
        /// </summary>
        DispenserStarting = 37,
        DispenserDropIngredient = 38,
        DispenserFirstIngredientCought = 39,
        DispenserAfterIndicator = 40,

        // quest 7
        FruitcutterStartingInKitchen = DispenserAfterIndicator + 2,
        FruitcutterStarting = 44,
        /// <summary>
        /// FruitcutterStarting + 1 through + 3 give 45, 46 and 47, so MixerStarting at 48 comes
        /// straight after; changing 44 shifts all three.
        /// </summary>
        FruitcutterBeforeFader = FruitcutterStarting + 1,
        FruitcutterAfterFader = FruitcutterStarting + 2,
        FruitcutterAfterComplete = FruitcutterStarting + 3,

        // quest 8

        MixerStarting = 48,
        MixerBeforeDivider = 49,
        MixerAfterDivider = 50,
        MixerAfterFirstCouth = 51,

        // quest 9
        FreezerStartInKitchen = 52,
        FreezerStarting = 53,
        FreezerAfterBtnFader = 54,
        FreezerFirstIngredient = 55,

        LackIngredients = 56,

        OnFirstDirtyDish = 57,

        //Upgrade room
        UpgradeRoomBegin = 58,
        UpgradeRoomRequirement = 59,
        UpgradeRoomIconClickRequest = 60,
        UpgradeRoomWindowClickRequest = 61,
        UpgradeRoomNotEnoughResources = 62,
        UpgradeRoomButtonClickRequest = 63,
        UpgradeRoomEnd = 64,
    }
}
