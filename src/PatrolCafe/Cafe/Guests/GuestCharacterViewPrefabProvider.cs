/*
 * A ScriptableObject asset whose serialized array pairs character values with GuestView prefabs;
 * GetCharacterGuestView looks up a character and returns that prefab's GameObject.
 */
using System;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.Cafe.Guests
{
    /// <summary>
    /// Asset listing one guest prefab per story character.
    /// </summary>
    public class GuestCharacterViewPrefabProvider : ScriptableObject, IGuestCharacterViewPrefabProvider
    {
        [SerializeField] private GuestCharacterViewPrefab[] _characterViews;

        public GameObject GetCharacterGuestView(GuestCharacters character)
        {
            // With duplicate entries the first one listed wins; a character missing from the array
            // throws, naming the character in the message.
            var prefab = _characterViews.FirstOrDefault(x => x.Character == character);
            if (prefab == null)
            {
                throw new NullReferenceException(string.Format("There is no guest view prefab for character {0}", character));
            }

            return prefab.View.gameObject;
        }

        [Serializable]
        public class GuestCharacterViewPrefab
        {
            public GuestCharacters Character;
            public GuestView View;
        }
    }
}
