/*
 * Spawns guest views. Each Create instantiates the prefab supplied by the prefab provider as a
 * child of the ParentGuests object, at that object's position and rotation, and returns the
 * IGuestView component from it. ParentGuests' separate StartPosition transform plays no part in
 * the placement.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using Zenject;

namespace PatrolCafe.Cafe.Guests
{
    public class GuestViewFactoryFromPrefabs : IFactory<IGuestView>
    {
        private readonly IGuestViewPrefabProvider _guestViewPrefabProvider;
        private readonly ParentGuests _parentGuests;

        public GuestViewFactoryFromPrefabs(
            IGuestViewPrefabProvider guestViewPrefabProvider,
            ParentGuests parentGuests
        ) {
            _guestViewPrefabProvider = guestViewPrefabProvider;
            _parentGuests = parentGuests;
        }

        public IGuestView Create()
        {
            var parentTransform = _parentGuests.transform;
            return Object.Instantiate(_guestViewPrefabProvider.GetGuestView(), parentTransform.position, parentTransform.rotation, parentTransform).GetComponent<IGuestView>();
        }
    }
}
