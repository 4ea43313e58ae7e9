/*
 * Model that starts the full-version purchase and returns a bool result.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Purchasing
{
    public interface IPurchaseLauncher : IModel
    {
        bool LaunchPurchaseFullVersion(bool fullScreenParental);
    }
}
