using PatrolCafe.Cafe.Tables;
using PatrolCafe.Config;
using PatrolCafe.Orders;
using PatrolCafe.Time;

namespace PatrolCafe.Cafe.Guests
{
    /// <summary>
    /// A story character at its table: a guest with its own controller (over the character's
    /// view) and a machine-specific order.
    /// </summary>
    public class GuestCharacterModel : Guest
    {
        public GuestCharacterModel(
            ITableModel table,
            IOrder order,
            IGuestController controller,
            GuestCharacters character,
            ITimeProvider timeProvider,
            ConfigGuests configGuests) : base(controller, table, order, timeProvider, configGuests)
        {
            Character = character;
        }

        public GuestCharacters Character { get; private set; }
    }
}
