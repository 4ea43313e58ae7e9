/*
 * Controller queries over the given rooms: tables in a given state, and the table of a guest
 * character.
 */
using System.Collections.Generic;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Chars;

namespace PatrolCafe.Cafe.Tables
{
    public interface ITablesCharacterController : IController
    {
        IEnumerable<ITableModel> GetTablesOfRoomsInState(RoomTypes[] rooms, TableStates state);
        ITableModel GetTableOfCharacter(RoomTypes[] rooms, GuestCharacters guestCharacter);
    }
}
