/*
 * Finds tables: the settable free table, a guest character's table, and tables by state, either
 * standard tables only or all tables.
 */
using System.Collections.Generic;
using PatrolCafe.Chars;

namespace PatrolCafe.Cafe.Tables
{
    public interface ITableProvider
    {
        ITableModel FreeTable { get; set; }
        ITableModel GetCharacterTable(GuestCharacters character);
        IEnumerable<ITableModel> GetStandardTablesByState(TableStates state);
        IEnumerable<ITableModel> GetAllTablesByState(TableStates state);
    }
}
