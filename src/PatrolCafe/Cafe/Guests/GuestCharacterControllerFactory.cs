using Zenject;

namespace PatrolCafe.Cafe.Guests
{
    /// <summary>
    /// Zenject factory that builds a guest controller over a given view.
    /// </summary>
    public class GuestCharacterControllerFactory : Factory<IGuestView, IGuestController>
    {
    }
}
