/*
 * Marks the cafe controller as an IOldController, adding no members.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Cafe
{
    public interface ICafeController : IOldController
    {
    }
}
