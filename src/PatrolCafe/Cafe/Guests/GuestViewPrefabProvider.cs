/*
 * Asset listing guest view prefabs; each GetGuestView call returns the game object of one element
 * picked by RandomElement.
 */
using DRARITEC.Generic.Extensions;
using UnityEngine;

namespace PatrolCafe.Cafe.Guests
{
    public class GuestViewPrefabProvider : ScriptableObject, IGuestViewPrefabProvider
    {
        [SerializeField] private GuestView[] _guestViews;

        public GameObject GetGuestView()
        {
            return _guestViews.RandomElement().gameObject;
        }
    }
}
