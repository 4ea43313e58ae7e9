/*
 * Returns the view prefab GameObject for a given guest character.
 */
using PatrolCafe.Chars;
using UnityEngine;

namespace PatrolCafe.Cafe.Guests
{
    public interface IGuestCharacterViewPrefabProvider
    {
        GameObject GetCharacterGuestView(GuestCharacters character);
    }
}
