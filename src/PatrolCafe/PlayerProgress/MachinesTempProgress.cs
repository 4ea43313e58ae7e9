/*
 * Stages machine unlocks for the current session in its own list, without duplicates. Reset
 * discards them; Merge passes each one to MachinesProgress.Unlock.
 */
using System.Collections.Generic;
using PatrolCafe.Kitchen;

namespace PatrolCafe.PlayerProgress
{
    public class MachinesTempProgress : BaseTempProgress
    {
        private readonly MachinesProgress _progress;
        private readonly List<MachineTypes> _tempMachines;

        public MachinesTempProgress(MachinesProgress progress)
        {
            _progress = progress;
            _tempMachines = new List<MachineTypes>();
        }

        public bool IsUnlocked(MachineTypes machine)
        {
            return _tempMachines.Contains(machine);
        }

        public void Unlock(MachineTypes machine)
        {
            if (IsUnlocked(machine)) return;
            _tempMachines.Add(machine);
        }

        public override void Reset()
        {
            _tempMachines.Clear();
        }

        protected override void Merge()
        {
            // MachinesProgress.Unlock skips machines that are already saved, so merging the same
            // staged list twice adds nothing new.
            foreach (var machine in _tempMachines)
            {
                _progress.Unlock(machine);
            }
        }
    }
}
