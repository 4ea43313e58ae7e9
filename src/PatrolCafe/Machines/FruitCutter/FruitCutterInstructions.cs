/*
 * Fruit cutter instruction ids; as None is -1, an unset value reads as DefaultInstruction.
 */
namespace PatrolCafe.Machines.FruitCutter
{
    public enum FruitCutterInstructions : int
    {
        None = -1,
        DefaultInstruction = 0
    }
}
