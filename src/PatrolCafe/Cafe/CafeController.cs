/*
 * Controller binding a cafe model to a BaseCafeView; both its update hook and its model-change
 * hook are empty.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Cafe
{
    public class CafeController : OldBaseController<ICafeModel, BaseCafeView>,
        ICafeController
    {
        public CafeController(BaseCafeView view) : base(view)
        {
        }

        protected override void Updated()
        {
        }

        private void HandleModelChanges()
        {
        }
    }
}
