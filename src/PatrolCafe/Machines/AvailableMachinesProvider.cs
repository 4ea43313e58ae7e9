/*
 * Decides which kitchen machines the player may use by combining a fixed list of machine types
 * with the unlock state held by the machines progress service. The type list is built once in the
 * constructor. Both properties filter that list through IsMachineAvailable on every read, so they
 * reflect unlocks made after construction.
 */
using PatrolCafe.Kitchen;
using PatrolCafe.PlayerProgress;

using System;
using System.Linq;

namespace PatrolCafe.Machines
{
    public class AvailableMachinesProvider : IAvailableMachinesProvider
    {
        #region [Fields]
        private readonly IMachinesProgress _machinesProgress;
        private readonly MachineTypes[] _machineTypes;

        #endregion

        #region [Ctor]


        public AvailableMachinesProvider(IMachinesProgress machinesProgress)
        {
            _machinesProgress = machinesProgress;
            // Holds every enum value except None, taken once, in the enum's declared order.
            _machineTypes = Enum.GetValues(typeof(MachineTypes))
                                           .Cast<MachineTypes>()
                                           .Where(mt => mt != MachineTypes.None)
                                           .ToArray();
        }

        #endregion

        #region [Properties]

        public MachineTypes[] AvailableMachines => _machineTypes.Where(IsMachineAvailable).ToArray() ;
        public int AvailableMachinesCount => _machineTypes.Count(IsMachineAvailable) - 1;
        #endregion

        public bool IsMachineAvailable(MachineTypes machineType)
        {
            // None is not a real machine, so it is logged as an error and treated as unavailable
            // instead of being passed to the progress service.
            if (machineType == MachineTypes.None)
            {
                UnityEngine.Debug.LogErrorFormat("There is no machine with type {0}", MachineTypes.None);
                return false;
            }

            // This type counts as available whatever the unlock progress says.
            if (machineType == MachineTypes.Machine7_Magic)
            {
                return true;
            }

            return _machinesProgress.IsUnlocked(machineType);
        }
    }
}
