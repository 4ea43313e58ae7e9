/*
 * Zenject factories for guest models: one takes only the table, the other takes a table plus an
 * order.
 */
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Orders;
using Zenject;

namespace PatrolCafe.Cafe.Guests
{
    public class GuestModelFactory : Factory<ITableModel, IGuest>
    {
    }

    public class GuestModelFactoryWithTableOrder : Factory<ITableModel, IOrder, IGuest>
    {
    }
}
