/*
 * Bakery instruction ids; None is -1, so the zero default is DefaultInstruction, not None.
 */
namespace PatrolCafe.Machines.Bake
{
    public enum BakeryInstructions : int
    {
        None = -1,
        DefaultInstruction = 0
    }
}
