using PatrolCafe.Cafe.Tables;
using PatrolCafe.Orders;
using Zenject;

namespace PatrolCafe.Cafe.Guests
{
    /// <summary>
    /// Zenject factory that builds a character guest from its table, order, controller and
    /// character.
    /// </summary>
    public class GuestCharacterModelFactory : Factory<ITableModel, IOrder, IGuestController, GuestCharacters, IGuest>
    {
    }
}
