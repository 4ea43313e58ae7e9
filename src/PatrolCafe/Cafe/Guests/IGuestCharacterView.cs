/*
 * Extends the guest view with the guest character it shows.
 */
using PatrolCafe.Chars;

namespace PatrolCafe.Cafe.Guests
{
    public interface IGuestCharacterView : IGuestView
    {
        GuestCharacters Character { get; }
    }
}
