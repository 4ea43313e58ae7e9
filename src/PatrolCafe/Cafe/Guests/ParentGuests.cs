/*
 * Scene object whose transform parents spawned guest views; StartPosition reports the position of
 * a separately assigned transform.
 */
using UnityEngine;

namespace PatrolCafe.Cafe.Guests
{
    public class ParentGuests : MonoBehaviour
    {
        [SerializeField] private Transform _transformForPosition;

        public Vector3 StartPosition => _transformForPosition.position;
    }
}
