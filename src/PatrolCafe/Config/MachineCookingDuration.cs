/*
 * Serializable cooking duration for one machine type, with a getter that never returns a
 * non-positive value.
 */
using System;
using PatrolCafe.Kitchen;
using UnityEngine;

namespace PatrolCafe.Config
{
    [Serializable]
    public class MachineCookingDuration
    {
        [SerializeField]
        private MachineTypes _machineType;

        [SerializeField]
        private float _duration;

        public MachineCookingDuration(MachineTypes machineType)
        {
            _machineType = machineType;
            // New entries start at 1.
            _duration = 1f;
        }

        public MachineTypes MachineType
        {
            get { return _machineType; }
        }

        public float Duration
        {
            // Zero or negative stored values read as 1: for example, 0 or -2 give 1, while 2.5
            // stays 2.5. The setter stores the raw value.
            get { return _duration > 0f ? _duration : 1f; }
            set { _duration = value; }
        }
    }
}
