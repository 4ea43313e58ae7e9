/*
 * Zenject factory that creates table model instances.
 */
using Zenject;

namespace PatrolCafe.Cafe.Tables
{
    public class TableModelFactory : Factory<ITableModel>
    {
    }
}
