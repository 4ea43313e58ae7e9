/*
 * Connects the dispenser model and view. In the Updating step it pushes model progress and the
 * check indicator's correctness and visibility to the view. In the Updated step it copies the
 * view's projectile indicator position back into the model.
 */
namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserController : BaseMachineController<DispenserModel, DispenserView>
    {
        public DispenserController(DispenserModel model, DispenserView view) : base(model, view)
        {

        }

        protected override void Updating()
        {
            base.Updating();
            HandleModelChanges();
        }

        protected override void Updated()
        {
            base.Updated();
            HandleViewChanges();
        }

        private void HandleViewChanges()
        {
            if (Model.IndicatorPosition != View.ProgressProjectilesPosition)
            {
                Model.IndicatorPosition = View.ProgressProjectilesPosition;
            }
        }

        private void HandleModelChanges()
        {
            // Progress is sent only when it changes. The indicator calls run every frame and are
            // filtered inside the check indicator itself.
            if (View.Progress != Model.Progress)
            {
                View.SetProgress(Model.Progress);
            }

            View.SetIsCorrectIngredient(Model.IsCorrectLastIngredient);
            View.SetIsIndicatorActive(Model.IsCheckIndicatorActive);
        }
    }
}
