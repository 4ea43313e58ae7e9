/*
 * Connects the view's application pause callback to the model's SetPause each time a model is set.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Time
{
    public class PauseTimersController : OldBaseController<PauseTimersModel, PauseTimersView>
    {
        public PauseTimersController(PauseTimersView view) : base(view)
        {
        }

        public override void SetModel(IModel model)
        {
            base.SetModel(model);

            View.ApplicationPauseCallback += Model.SetPause;
        }
    }
}
