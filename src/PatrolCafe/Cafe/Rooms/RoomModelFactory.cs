/*
 * Zenject factory that builds a RoomModel for the given room type, injecting its other constructor
 * arguments.
 */
using Zenject;

namespace PatrolCafe.Cafe.Rooms
{
    public class RoomModelFactory : Factory<RoomTypes, RoomModel>
    { }
}
