/*
 * Syncs the drinks arm view with its model. Updated copies the arm's progress and knob position
 * into the model. LateUpdating copies the stop, press and tween flags, then sends the model's
 * input block back to the view. Reset, SendArmBack and SetActive go straight to the view.
 */
using DRARITEC.MVC;
using PatrolCafe.Config;

namespace PatrolCafe.Machines.Drinks
{
    public class DrinksArmController : BaseController<DrinksArmModel, DrinksArmView>
    {
        public DrinksArmController(
            ConfigDrinks configDrinks,
            DrinksArmModel model,
            DrinksArmView view)
            : base(model, view)
        {
            // The view gets the drinks config once, when the controller is built.
            View.Init(configDrinks);
        }

        protected override void Updated()
        {
            base.Updated();

            Model.SetRelativePosition(View.Progress);
            Model.PositionKnob = View.PositionKnob;
        }

        protected override void LateUpdating()
        {
            base.LateUpdating();

            Model.IsArmStopped = View.IsStopped;
            Model.IsArmPressed = View.IsInputDown;
            Model.SetArmTweenComplete(View.IsArmTweenComplete);
            // Sent after the flags are read, so the block uses the model's state as it stands at
            // the end of the frame.
            View.SetInputBlock(Model.IsInputBlocked);
        }

        public void Reset()
        {
            View.Reset();
        }

        public void SendArmBack()
        {
            View.SendArmBack();
        }

        public void SetActive(bool active)
        {
            View.IsActive = active;
        }
    }
}
