/*
 * Looks up character tables. It pairs table models with character views and answers queries that
 * filter by room type and either table state or seated guest character. The model-view pairs come
 * from the base controller.
 */
using System.Collections.Generic;
using System.Linq;
using ModestTree;
using DRARITEC.MVC;
using PatrolCafe.Camera;
using PatrolCafe.Cafe.Rooms;


namespace PatrolCafe.Cafe.Tables
{    
    public class TablesCharacterController : BaseTablesController<ITableModel, ITableCharacterView>, ITablesCharacterController
    {

        public TablesCharacterController(IEnumerable<ModelView<ITableModel, ITableCharacterView>> modelsViews, 
                                         ConfigGuests configGuests,
                                         CamerasContainer camerasContainer) : base(modelsViews, configGuests, camerasContainer)
        {
        }       

        public IEnumerable<ITableModel> GetTablesOfRoomsInState(RoomTypes[] rooms, TableStates state)
        {                    
            // A null room list yields an empty sequence, not an exception. Otherwise the result is
            // a lazy query evaluated when it is enumerated.
            if(rooms == null) return new ITableModel[0];
            return ModelsViews.Where(mv => mv.Model.State.Value == state && rooms.Contains(mv.View.RoomType)).Select(mv => mv.Model);
        }

        public ITableModel GetTableOfCharacter(RoomTypes[] rooms, GuestCharacters guestCharacter)
        {
            if(rooms == null) return null;
            // The first table whose view lists the character and whose room is in the list wins.
            // Returns null when there is no such table or rooms is null.
            var modelView = ModelsViews.FirstOrDefault(mv => mv.View.Characters.Contains(guestCharacter) && rooms.Contains(mv.View.RoomType));
            return modelView == null ? null : modelView.Model;
        }
    }
}
