/*
 * Reports which machines are available, as an array, a count and a per-type check.
 */
using PatrolCafe.Kitchen;

namespace PatrolCafe.Machines
{
    public interface IAvailableMachinesProvider
    {
        MachineTypes[] AvailableMachines { get; }
        int AvailableMachinesCount { get; }

        bool IsMachineAvailable(MachineTypes machineType);
    }
}
