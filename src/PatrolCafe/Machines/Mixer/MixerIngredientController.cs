/*
 * Synchronises one mixer ingredient model with its view across the base controller's three update
 * phases. Updating pushes model changes to the view, Updated pulls position and landing flags back
 * from the view, and LateUpdated pushes the target position again. Change-tracked properties are
 * forwarded only when flagged as changed, and plain flags only when model and view disagree.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Machines.Mixer
{
    //--------------------------------------------------------------------------------------------------------------------------------------//
    public class MixerIngredientController : OldBaseController<IMixerIngredient, MixerIngredientView>
    {
        //___________________________________________________________________________________________________________
        public MixerIngredientController(MixerIngredientView view) : base(view)
        {
        }

        //___________________________________________________________________________________________________________
        public override void SetModel(IModel model)
        {
            base.SetModel(model);

            // Drag and scale are exchanged only here, once per model: the view takes the model's
            // drag values, and the model records the view's scale as ViewScale.
            View.Drag = Model.Drag;
            View.DragAngular = Model.DragAngular;
            View.SetCanFalling(Model.CanFalling);
            Model.ViewScale = View.Scale;
        }

        protected override void Updating()
        {
            HandleModelChanges();
        }

        protected override void Updated()
        {
            HandleViewChanges();
        }

        protected override void LateUpdated()
        {
            HandleModelLateChanges();
        }

        //___________________________________________________________________________________________________________
        private void HandleViewChanges()
        {
            Model.Position = View.Position;
            // IsDown and IsLeft come from the view, which MixerIngredientFloor marks on contact.
            Model.SetIsDown(View.IsDown);
            Model.SetIsLeft(View.IsLeft);
        }

        private void HandleModelChanges()
        {
            // Flags are compared first, so view setters run only on an actual change.
            if (Model.CanFalling != View.IsFalling)
                View.SetCanFalling(Model.CanFalling);

            if (Model.Velocity.IsChanged)
                View.Velocity = Model.Velocity.Value;

            if (Model.Scale.IsChanged)
                View.Scale = Model.Scale.Value;

            if (Model.VelocityAngular.IsChanged)
                View.VelocityAngular = Model.VelocityAngular.Value;

            // Also applied in HandleModelLateChanges, so a target flagged before either pass
            // reaches the view.
            if (Model.TargetPosition.IsChanged)
                View.Position = Model.TargetPosition.Value;

            if (Model.IsActive != View.IsActive)
                View.SetActive(Model.IsActive);

            if (Model.IsPositiveDestrEffectActive != View.IsPositiveDestrEffectActive)
                View.SetIsPositiveDestEffectActive(Model.IsPositiveDestrEffectActive);

            if (Model.IsNegativeDestrEffectActive != View.IsNegativeDestrEffectActive)
                View.SetIsNegativeDestEffectActive(Model.IsNegativeDestrEffectActive);
        }

        private void HandleModelLateChanges()
        {
            if (Model.TargetPosition.IsChanged)
                View.Position = Model.TargetPosition.Value;
        }
    }
    //--------------------------------------------------------------------------------------------------------------------------------------//
}
