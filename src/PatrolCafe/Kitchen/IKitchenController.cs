/*
 * Marks the kitchen controller as an IOldController with no members.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Kitchen
{
    public interface IKitchenController : IOldController
    {
    }
}
