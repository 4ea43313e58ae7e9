/*
 * Mixer instruction ids; the zero default is DefaultInstruction, since None is -1.
 */
namespace PatrolCafe.Machines.Mixer
{
    public enum MixerInstructions : int
    {
        None = -1,
        DefaultInstruction = 0
    }
}
