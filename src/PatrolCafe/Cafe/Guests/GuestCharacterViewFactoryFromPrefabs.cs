/*
 * Builds a story character's guest view by instantiating that character's prefab from the provider
 * as a child of the guests parent, at the parent's position and rotation, and returns its
 * IGuestView component.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using Zenject;

namespace PatrolCafe.Cafe.Guests
{
    /// <summary>
    /// Creates the character's guest prefab at the guests parent, with its position, rotation and
    /// parent.
    /// </summary>
    public class GuestCharacterViewFactoryFromPrefabs : IFactory<GuestCharacters, IGuestView>
    {
        private readonly IGuestCharacterViewPrefabProvider _prefabProvider;
        private readonly ParentGuests _parentGuests;

        public GuestCharacterViewFactoryFromPrefabs(
            IGuestCharacterViewPrefabProvider prefabProvider,
            ParentGuests parentGuests
        ) {
            _prefabProvider = prefabProvider;
            _parentGuests = parentGuests;
        }

        public IGuestView Create(GuestCharacters character)
        {
            var parentTransform = _parentGuests.transform;
            // GetComponent searches only the new object's root, not its children, so the prefab's
            // root must carry the IGuestView component.
            return Object.Instantiate(_prefabProvider.GetCharacterGuestView(character), parentTransform.position, parentTransform.rotation, parentTransform).GetComponent<IGuestView>();
        }
    }
}
