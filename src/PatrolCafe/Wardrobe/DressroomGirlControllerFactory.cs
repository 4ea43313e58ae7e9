/*
 * Zenject factory that builds a DressroomGirlController from a girl model and view.
 */
using Zenject;

namespace PatrolCafe.Wardrobe
{
    public class DressroomGirlControllerFactory : Factory<IDressroomGirlModel, IDressroomGirlView,
        DressroomGirlController>
    {
    }
}
