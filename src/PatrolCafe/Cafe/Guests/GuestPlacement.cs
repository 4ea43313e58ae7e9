/*
 * Inspector-set data for one guest placement: a position, a rotation stored as an Euler-angle
 * vector, and the table placement type it belongs to, all exposed read-only.
 */
using PatrolCafe.Cafe.Tables;
using UnityEngine;

namespace PatrolCafe.Cafe.Guests
{
    [System.Serializable]
    public class GuestPlacement
    {
        [SerializeField] private Vector3 _placementPosition;
        [SerializeField] private Vector3 _placementRotation;
        [SerializeField] private TablePlacementTypes _placementType;

        public Vector3 Position => _placementPosition;
        public Vector3 Rotation => _placementRotation;
        public TablePlacementTypes PlacementType => _placementType;
    }
}
