/*
 * Controller queries for tables in the given rooms, either all of them or only those in a given
 * state.
 */
using System.Collections.Generic;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Rooms;

namespace PatrolCafe.Cafe.Tables
{
    public interface ITablesController : IController
    {
        IEnumerable<ITableModel> GetTablesOfRoomInState(RoomTypes[] roomTypes, TableStates state);
        IEnumerable<ITableModel> GetTablesOfRooms(RoomTypes[] roomTypes);
    }
}
