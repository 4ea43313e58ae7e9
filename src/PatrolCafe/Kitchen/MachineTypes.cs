/*
 * Kitchen machine kinds; values follow declaration order, not the name digits, so Machine2_Bakery
 * is 1.
 */
namespace PatrolCafe.Kitchen
{
    public enum MachineTypes : int
    {
        None,
        Machine2_Bakery,
        Machine1_Drinks,
        Machine5_Freezer,
        Machine6_Mixer,
        Machine3_FruitCutter,
        Machine4_Dispenser,
        Machine7_Magic,
    }
}
