/*
 * Holds the dispenser cup's state: the last position reported by the view, the displacement for
 * this frame taken from input, and the active and one-frame reset flags.
 */
using DRARITEC.MVC;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserCupModel : OldBaseModel
    {
        private readonly ConfigDispenser _configDispenser;

        public DispenserCupModel(IOldController controller, ConfigDispenser configDispenser) : base(controller)
        {
            _configDispenser = configDispenser;
        }

        public Vector3 Position { get; set; }
        public float Displacment { get; private set; }
        public bool IsReset { get; private set; }
        public bool IsActive { get; private set; }

        /// <summary>
        /// Clamps the input to ±CupVelocity, then scales it by CupSpeedCoefficient; with
        /// CupVelocity 0.2 and a coefficient of 0.5, an input of 0.5 becomes 0.1 and -0.05 becomes
        /// -0.025.
        /// </summary>
        public void SetDisplacment(float displacment)
        {
            Displacment = Mathf.Clamp(displacment, -_configDispenser.CupVelocity, _configDispenser.CupVelocity) * _configDispenser.CupSpeedCoefficient;
        }

        public void DoReset()
        {
            IsReset = true;
        }

        public void SetIsActive(bool isActive)
        {
            IsActive = isActive;
        }

        protected override void LateUpdated()
        {
            base.LateUpdated();
            IsReset = false;
        }
    }
}
