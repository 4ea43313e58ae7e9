/*
 * Magic machine instructions; None is -1, so the zero default is SubBtnsInstruction.
 */
namespace PatrolCafe.Machines.Magic
{
    public enum MagicMachineInstructions : int
    {
        None = -1,
        SubBtnsInstruction = 0,
        MainBtnInstruction = 1
    }
}
