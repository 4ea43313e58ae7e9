/*
 * Builds the RoomsController from the injected scene room views. Each view gets a new model
 * created for its own room type and is paired with it at the same index, and the pairs go to the
 * controller factory.
 */
using System.Collections.Generic;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Rooms;
using Zenject;

namespace PatrolCafe.Cafe.Tables
{
    public class RoomsControllerFactoryFromRoomsInScene : IFactory<RoomsController>
    {
        private readonly List<RoomView> _roomViews;
        private readonly RoomModelFactory _roomModelFactory;
        private readonly RoomControllerFactoryWithModelViews _roomControllerFactory;

        public RoomsControllerFactoryFromRoomsInScene(List<RoomView> roomViews, RoomModelFactory roomModelFactory,
            RoomControllerFactoryWithModelViews roomControllerFactory)
        {
            _roomViews = roomViews;
            _roomModelFactory = roomModelFactory;
            _roomControllerFactory = roomControllerFactory;
        }

        public RoomsController Create()
        {
            // An empty view list produces a controller with no rooms, and two views of the same
            // type each get their own model.
            var modelsViews = new ModelView<IRoomModel, IRoomView>[_roomViews.Count];
            for (var i = 0; i < modelsViews.Length; i++)
            {
                var roomModel = _roomModelFactory.Create(_roomViews[i].Type);
                modelsViews[i] = new ModelView<IRoomModel, IRoomView>(roomModel, _roomViews[i]);                
            }

            return _roomControllerFactory.Create(modelsViews);
        }
    }
}
