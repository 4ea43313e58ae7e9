/*
 * Each update copies the touch list the view has just built into the model's NewTouchInfos, where
 * the model merges it.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Input
{
    public class InputController : OldBaseController<InputModel, InputView>
    {
        public InputController(InputView view) : base(view) { }

        protected override void Updated()
        {
            Model.NewTouchInfos = View.TouchInfos;
        }
    }
}
