using Zenject;

namespace PatrolCafe.Cafe.Guests
{
    /// <summary>
    /// Zenject factory that builds the view of a story character guest.
    /// </summary>
    public class GuestCharacterViewFactory : Factory<GuestCharacters, IGuestView>
    {
    }
}
