/*
 * Zenject factory that builds a RoomsController, injecting all of its constructor arguments.
 */
using Zenject;

namespace PatrolCafe.Cafe.Rooms
{
    public class RoomControllerFactory : Factory<RoomsController>
    { }
}
