/*
 * Feeds the dispenser drag input into its model. On SetModel and on every Updated it copies the
 * view's collider bounds into the model. When the drag point changed, it passes the new point on;
 * otherwise it tells the model the point stayed, which ends the model's drag.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserInputController : OldBaseController<DispenserInputModel, DispenserInputView>
    {
        public DispenserInputController(DispenserInputView view)
            : base(view)
        {
        }

        public override void SetModel(IModel model)
        {
            base.SetModel(model);
            SetWorldPositions();
        }

        protected override void Updated()
        {
            base.Updated();
            SetWorldPositions();

            // Any frame with no new drag point, including after EndDrag, counts as the point
            // staying.
            if (View.DragPosition.IsChanged)
            {
                Model.ScreenPointChanged(View.DragPosition.Value);
            }
            else
            {
                Model.ScreenPointStays();
            }
        }

        private void SetWorldPositions()
        {
            Model.WorldPositionMin = View.WorldPositionMin;
            Model.WorldPositionMax = View.WorldPositionMax;
        }
    }
}
