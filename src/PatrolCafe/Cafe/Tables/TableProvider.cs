/*
 * Answers which tables guests can use, limited to the rooms active in player progress. Standard
 * tables come from the tables controller, and character tables from a separate character
 * controller. FreeTable keeps returning the same table while it stays Free. After that it picks a
 * new one at random from the free standard tables. Character tables are reached only through
 * GetAllTablesByState and GetCharacterTable.
 */
using System.Collections.Generic;
using System.Linq;

using PatrolCafe.PlayerProgress;

using DRARITEC.Generic.Extensions;

namespace PatrolCafe.Cafe.Tables
{
    public class TableProvider : ITableProvider
    {
        private readonly IRoomsProgress _roomsProgress;
        private readonly ITablesController _tablesController;
        private readonly ITablesCharacterController _tablesCharacterController;

        /// <summary>
        /// The cached free table. The public setter lets callers replace or clear it.
        /// </summary>
        private ITableModel _freeTable;

        public ITableModel FreeTable
        {
            get
            {
                // Reusing the cached table while it is still Free means repeated reads all agree
                // on one table instead of each picking a different one.
                if (_freeTable != null && _freeTable.State.Value == TableStates.Free)
                    return _freeTable;

                var tables = GetStandardTablesByState(TableStates.Free);
                // Returns null when no room is active or no standard table is free, and the cache
                // is left as it was.
                if (tables == null || !tables.Any()) return null;
                
                _freeTable = tables.RandomElement();
                return _freeTable;
            }
            set => _freeTable = value;
        }

        public TableProvider(IRoomsProgress roomsProgress, ITablesController tablesController, ITablesCharacterController tablesCharacterController)
        {
            _roomsProgress = roomsProgress;
            _tablesController = tablesController;
            _tablesCharacterController = tablesCharacterController;
        }

        public IEnumerable<ITableModel> GetStandardTablesByState(TableStates state)
        {
            var activeRooms = _roomsProgress.ActiveRoomTypes.ToArray();
            // Returns null, not an empty sequence, when no room is active, so callers must check
            // for null.
            if (!activeRooms.Any()) return null;
            return _tablesController.GetTablesOfRoomInState(activeRooms, state);
        }

        /// <summary>
        /// Unlike the other lookups, this does no active-room check and passes the array to both
        /// controllers even when it is empty. The result lists the standard tables first, then the
        /// character tables.
        /// </summary>
        public IEnumerable<ITableModel> GetAllTablesByState(TableStates state)
        {
            var activeRooms = _roomsProgress.ActiveRoomTypes.ToArray();
            var standardTables = _tablesController.GetTablesOfRoomInState(activeRooms, state);
            var characterTables = _tablesCharacterController.GetTablesOfRoomsInState(activeRooms, state);
            return standardTables.Concat(characterTables);
        }
        
        /// <summary>
        /// Returns null when no room is active. Otherwise the character controller finds the table
        /// reserved for this character in the active rooms.
        /// </summary>
        public ITableModel GetCharacterTable(GuestCharacters character)
        {
            var activeRooms = _roomsProgress.ActiveRoomTypes.ToArray();
            if (!activeRooms.Any()) return null;
            return _tablesCharacterController.GetTableOfCharacter(activeRooms, character);
        }
    }
}
