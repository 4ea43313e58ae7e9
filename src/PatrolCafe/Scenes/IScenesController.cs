/*
 * Marks the scenes controller as an IOldController, adding nothing else.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Scenes
{
    public interface IScenesController : IOldController
    {
    }
}
