/*
 * Zenject factory that builds a RoomsController from a given set of room model-view pairs.
 */
using System.Collections.Generic;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Rooms;
using Zenject;

namespace PatrolCafe.Cafe.Tables
{
    public class RoomControllerFactoryWithModelViews : Factory<IEnumerable<ModelView<IRoomModel, IRoomView>>,
        RoomsController>
    { }
}
