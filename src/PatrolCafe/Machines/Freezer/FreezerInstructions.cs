/*
 * Freezer instruction ids, with None at -1 and DefaultInstruction at the zero default.
 */
namespace PatrolCafe.Machines.Freezer
{
    public enum FreezerInstructions : int
    {
        None = -1,
        DefaultInstruction = 0
    }
}
