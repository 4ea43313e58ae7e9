/*
 * Names the screen targets a tutorial fader can focus on; the first fourteen members count up
 * implicitly from None = 0 to MagicRecipeHighLight = 13.
 */
namespace PatrolCafe.Config.Quests
{
    public enum TutorialFaderFocusScales : int
    {
        None,
        Guest,
        Bubble,
        TakeOrderButton,
        ProgressWindowRecipeButton,
        MachineOnTable,
        BakeryBakeButton,
        BakeryTemperatureIndicator,
        CookedIngredientAcceptButton,
        DrinksArmKnob,
        ProgressWindowGiveOrderButton,
        MagicMachineAddLiquidBtn,
        MagicMachineMainBtn,
        MagicRecipeHighLight,
        /// <summary>
        /// From here every value is explicit and out of declaration order, so adding a member among
        /// the first fourteen renumbers the implicit ones after it but none below this line.
        /// </summary>
        UnlockMark = 20,
        UnlockButton = 21,
        DispenserIngredient = 14,
        DispenserCatcher = 15,
        DispenserIndicator = 16,
        MixerDivider = 17,
        MixerBowl = 18,
        MixerIndicator = 19,
        FruitcutterButton = 20,
        FreezerIngredient = 21,
        FreezerButton = 22,
        FreezerProgressBar = 23,
        RejectOrderButton = 24,
        DirtyDishFader = 25,
        UpgradeHudButton = 26,
        UpgradeWindowButton = 27,
        UpgradeWindowExitButton = 28
    }
}
