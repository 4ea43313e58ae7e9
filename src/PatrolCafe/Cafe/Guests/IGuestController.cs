/*
 * Marks the guest controller as an IOldController without adding members.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Cafe.Guests
{
    public interface IGuestController : IOldController
    {
    }
}
