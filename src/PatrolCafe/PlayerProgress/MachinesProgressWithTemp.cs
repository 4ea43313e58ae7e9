/*
 * Combines saved and staged machine unlocks: IsUnlocked checks the temporary list first, then the
 * saved one, and Unlock only stages the machine, leaving the saved progress unchanged until the
 * temporary progress is merged.
 */
using PatrolCafe.Kitchen;

namespace PatrolCafe.PlayerProgress
{
    public class MachinesProgressWithTemp : IMachinesProgress
    {
        private readonly MachinesProgress _progress;
        private readonly MachinesTempProgress _tempProgress;

        public MachinesProgressWithTemp(MachinesProgress progress, MachinesTempProgress tempProgress)
        {
            _progress = progress;
            _tempProgress = tempProgress;
        }

        public bool IsUnlocked(MachineTypes machine)
        {
            return _tempProgress.IsUnlocked(machine) || _progress.IsUnlocked(machine);
        }

        public void Unlock(MachineTypes machine)
        {
            _tempProgress.Unlock(machine);
        }
    }
}
