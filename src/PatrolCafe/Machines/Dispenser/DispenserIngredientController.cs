/*
 * Syncs one ingredient model with its physics view. Updating pushes model changes to the view,
 * Updated pulls position and landing flags back into the model, and LateUpdating applies the
 * target position again.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserIngredientController : OldBaseController<IDispenserIngredient, DispenserIngredientView>
    {
        public DispenserIngredientController(DispenserIngredientView view) : base(view)
        {
        }

        protected override void Updating()
        {
            HandleModelChanges();
        }

        protected override void Updated()
        {
            HandleViewChanges();
        }

        protected override void LateUpdating()
        {
            if (Model.TargetPosition.IsChanged)
            {
                // Repeats the Updating check, so a target position that is still marked changed
                // here also reaches the view.
                View.Position = Model.TargetPosition.Value;
            }
        }

        private void HandleViewChanges()
        {
            Model.Position = View.Position;
            Model.SetIsDown(View.IsDown);
            Model.SetIsCup(View.IsCup);
            Model.SetIsCorrect(View.IsCorrect);
        }

        private void HandleModelChanges()
        {
            if (Model.TargetPosition.IsChanged)
            {
                View.Position = Model.TargetPosition.Value;
            }

            if (Model.IsActive != View.IsActive)
            {
                View.SetActive(Model.IsActive);
            }

            if (Model.IsVelocityChanged)
            {
                View.Velocity = Model.Velocity;
            }

            // Called only when the multipliers differ, because the view multiplies the rigidbody's
            // current solver counts on each call and repeated calls would compound.
            if (Model.SolverIterationsMultiplier != View.SolverIterationsMultiplier ||
                Model.SolverVelocityIterationsMultiplier != View.SolverVelocityIterationsMultiplier)
            {
                View.SetPhysicSolvers(Model.SolverIterationsMultiplier, Model.SolverVelocityIterationsMultiplier);
            }

            if (Model.Drag.Value != View.Drag)
            {
                View.Drag = Model.Drag.Value;
            }
        }
    }
}
