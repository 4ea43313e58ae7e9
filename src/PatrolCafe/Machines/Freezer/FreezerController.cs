/*
 * Runs the freezer's per-frame loop between its model and view. The update pass pushes the check
 * indicator state to the view. While the claw is descending or rising, it also advances the
 * model's claw length and redraws the claw at that length. The late pass forwards button clicks
 * and the world positions of the claw, button and progress bar back into the model.
 */
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Machines.Freezer
{
    public class FreezerController : BaseMachineController<FreezerModel, FreezerView>
    {
        protected FreezerController(FreezerModel model, FreezerView view) : base(model, view)
        {
            // The model keeps only the first start size it is given and ignores later calls.
            Model.SetClawStartSize(View.ClawStartSize);
        }

        protected override void Updating()
        {
            base.Updating();

            View.SetIsCorrectIngredient(Model.IsCorrectLastIngredient);
            View.SetIsIndicatorActive(Model.IsCheckIndicatorActive);

            switch (Model.State)
            {
                case FreezerState.MoveDown:
                    Model.MoveDown();
                    View.SetClawSpriteSize(Model.ClawYSize);
                    break;
                case FreezerState.MoveUp:
                    Model.MoveUp();
                    View.SetClawSpriteSize(Model.ClawYSize);
                    break;
            }
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();

            // Clicks made while the claw is moving are dropped, not queued.
            if (View.IsButtonClicked && Model.State == FreezerState.Default)
            {
                Model.IsClawButtonClicked = true;
            }

            if (View.ClawPosition != Model.ClawPosition)
            {
                Model.ClawPosition = View.ClawPosition;
            }

            if (View.ButtonPosition != Model.ButtonPosition)
            {
                Model.ButtonPosition = View.ButtonPosition;
            }

            if (View.ProgressBarPosition != Model.ProgressBarPosition)
            {
                Model.ProgressBarPosition = View.ProgressBarPosition;
            }

            // A scoop is spawned every late update in which the ingredients model reports a last
            // correct ingredient other than None.
            if (Model.LastCorrectIngredientId != IngredientId.None)
            {
                View.CreateIceCreamBall(Model.LastCorrectIngredientId);
            }
        }
    }
}
