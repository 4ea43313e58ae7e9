/*
 * TablesController works with the regular cafe tables. It copies each view's bubble position into
 * its model when it is built. It also filters tables by room and state.
 * TablesControllerFactoryFromTablesInScene pairs every scene TableView with a new model and hands
 * the pairs to TableControllerFactoryWithModelViews.
 */
using System.Collections.Generic;
using System.Linq;
using ModestTree;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Camera;
using Zenject;
using DRARITEC.MVC;
using PatrolCafe.PlayerProgress;


namespace PatrolCafe.Cafe.Tables
{
    public class TablesController : BaseTablesController<ITableModel, ITableView>, ITablesController
    {
        public TablesController(IEnumerable<ModelView<ITableModel, ITableView>> modelsViews, 
                                ConfigGuests configGuests,
                                CamerasContainer camerasContainer) : base(modelsViews, configGuests, camerasContainer)
        {
            // The copy happens once here, so a bubble that moves later is not reflected in the
            // model.
            modelsViews.ForEach(mw =>
            {
                mw.Model.BubblePosition = mw.View.BubblePosition;
            });
        }


        public IEnumerable<ITableModel> GetTablesOfRoomInState(RoomTypes[] roomTypes, TableStates state)
        {
            // Filters on the models' current State values each time the result is enumerated.
            return GetTablesOfRooms(roomTypes).Where(t => t.State.Value == state);
        }

        public IEnumerable<ITableModel> GetTablesOfRooms(RoomTypes[] roomTypes)
        {
            // A null room array yields an empty sequence. Tables match by the room type set on
            // their view.
            return roomTypes == null ? new ITableModel[0] : ModelsViews.Where(mv => roomTypes.Contains(mv.View.RoomType)).Select(mv => mv.Model);
        }
    }

    public class TablesControllerFactoryFromTablesInScene : IFactory<ITablesController>
    {
        private readonly List<TableView>         _tableViews;
        private readonly TableModelFactory            _tableModelFactory;
        private readonly TableControllerFactoryWithModelViews _tableControllerFactory;

        public TablesControllerFactoryFromTablesInScene(List<TableView>                    tableViews,
                                                        TableModelFactory                           tableModelFactory,
                                                        TableControllerFactoryWithModelViews tableControllerFactory)
        {
            _tableViews         = tableViews;
            _tableModelFactory  = tableModelFactory;
            _tableControllerFactory = tableControllerFactory;
        }


        public ITablesController Create()
        {
            // Model i is paired with view i. Each Create call makes new models.
            var ms = new ModelView<ITableModel, ITableView>[_tableViews.Count];
            
            for (var i = 0; i < ms.Length; i ++)
            {
                var m = _tableModelFactory.Create();
                ms[i] = new ModelView<ITableModel, ITableView>(m, _tableViews[i]);
            }

            return _tableControllerFactory.Create(ms);
        }
    }
}
