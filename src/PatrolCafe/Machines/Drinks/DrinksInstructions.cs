/*
 * Drinks instruction ids; None is -1 so that 0 is DefaultInstruction.
 */
namespace PatrolCafe.Machines.Drinks
{
    public enum DrinksInstructions : int
    {
        None = -1,
        DefaultInstruction = 0
    }
}
