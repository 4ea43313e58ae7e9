/*
 * Dispenser instruction ids; default(DispenserInstructions) is 0, DefaultInstruction, because None
 * is set to -1.
 */
namespace PatrolCafe.Machines.Dispenser
{
    public enum DispenserInstructions : int
    {
        None = -1,
        DefaultInstruction = 0
    }
}
