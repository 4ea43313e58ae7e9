/*
 * Returns the guest view prefab GameObject; it takes no arguments.
 */
using UnityEngine;

namespace PatrolCafe.Cafe.Guests
{
    public interface IGuestViewPrefabProvider
    {
        GameObject GetGuestView();
    }
}
