/*
 * Hands the view's serialized idle points and bar counter point to the navigation model on
 * construction.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Cafe.Girls
{
    public class GirlsNavigationController : BaseController<GirlsNavigationModel, GirlsNavigationView>
    {
        public GirlsNavigationController(GirlsNavigationModel model, GirlsNavigationView view) : base(model, view)
        {
            Model.Init(View.IdlePoints, View.BarCounterPoint);
        }
    }

}
