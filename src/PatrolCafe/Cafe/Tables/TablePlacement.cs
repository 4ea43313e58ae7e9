/*
 * Marks a slot on a table with its placement type and tracks the object placed in it.
 */
using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public class TablePlacement : MonoBehaviour
    {
        [SerializeField] private TablePlacementTypes _tablePlacementType;

        public TablePlacementTypes TablePlacementType => _tablePlacementType;
        public GameObject ObjectOnPlacement { get; set; }

        /// <summary>
        /// True only while the object is a direct child of this slot. Reparenting it anywhere else
        /// makes this false.
        /// </summary>
        public bool IsObjectOnTable => ObjectOnPlacement.transform.parent == transform;
    }
}
