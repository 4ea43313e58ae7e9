/*
 * Table view that also exposes the guest characters assigned to it in the inspector.
 */
using System.Linq;

using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public class TableCharacterView : TableView, ITableCharacterView
    {
        [SerializeField] private GuestCharacters[] _characters;

        /// <summary>
        /// None entries are filtered out, and a new array is built on every read.
        /// </summary>
        public GuestCharacters[] Characters => _characters.Where(c => c != GuestCharacters.None).ToArray();
    }
}
