/*
 * Fruit cutter phases; Inactive is 0, the value of an unset field.
 */
namespace PatrolCafe.Machines.FruitCutter
{
    public enum FruitCutterState : int
    {
        Inactive,
        JustStarted,
        Scan,
        Cut
    }
}
