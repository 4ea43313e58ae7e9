/*
 * Saved set of unlocked kitchen machines, held as a list that is created on first use. Unlock
 * ignores machines already present and marks the part changed only when one is added.
 */
using System.Collections.Generic;
using PatrolCafe.Kitchen;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    public class MachinesProgress : BaseProgressPart, IMachinesProgress
    {
        [SerializeField] private List<MachineTypes> _machines;

        private List<MachineTypes> Machines => _machines ?? (_machines = new List<MachineTypes>());

        public bool IsUnlocked(MachineTypes machine)
        {
            return Machines.Contains(machine);
        }

        public void Unlock(MachineTypes machine)
        {
            if (IsUnlocked(machine)) return;

            Machines.Add(machine);
            IsChanged = true;
        }
    }
}
