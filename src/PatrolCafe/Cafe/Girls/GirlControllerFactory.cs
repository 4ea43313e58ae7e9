/*
 * Zenject factory that builds a GirlController from a girl model and view.
 */
using Zenject;

namespace PatrolCafe.Cafe.Girls
{
    public class GirlControllerFactory : Factory<IGirlModel, IGirlView, GirlController>
    {
    }
}
