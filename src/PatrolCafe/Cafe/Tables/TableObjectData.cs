/*
 * Unchanging description of one object to put on a table: the prefab to instantiate and the world
 * position and rotation to place it at. TableModel computes these from the guest placement
 * offsets.
 */
using UnityEngine;

namespace PatrolCafe.Cafe.Tables
{
    public class TableObjectData
    {
        private readonly GameObject _prefab;
        private readonly Vector3 _position;
        private readonly Quaternion _rotation;

        public TableObjectData(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            _prefab = prefab;
            _position = position;
            _rotation = rotation;
        }

        public GameObject Prefab => _prefab;
        public Vector3 Position => _position;
        public Quaternion Rotation => _rotation;
    }
}
