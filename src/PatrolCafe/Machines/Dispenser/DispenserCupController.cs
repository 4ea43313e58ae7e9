/*
 * Keeps the cup model's position in step with the rigidbody, resets the cup view when the model
 * flags a reset, and passes the model's clamped displacement to the view while the cup is active.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserCupController : OldBaseController<DispenserCupModel, DispenserCupView>
    {
        public DispenserCupController(DispenserCupView view) : base(view)
        {

        }

        protected override void Updated()
        {
            base.Updated();
            if (Model.Position != View.Position)
            {
                Model.Position = View.Position;
            }
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();
            // IsReset is a one-frame flag that the model clears in its LateUpdated, so the view is
            // reset only if this check sees the flag before then.
            if (Model.IsReset)
            {
                View.Reset();
            }
        }

        protected override void LateUpdated()
        {
            base.LateUpdated();
            if (Model.IsActive)
            {
                View.AddDisplacement(Model.Displacment);
            }
        }
    }
}
