/*
 * Zenject factory that builds a tables controller from a sequence of table model and view pairs.
 */
using System.Collections.Generic;

using DRARITEC.MVC;

using Zenject;

namespace PatrolCafe.Cafe.Tables
{
    public class TableControllerFactoryWithModelViews : Factory<IEnumerable<ModelView<ITableModel, ITableView>>, ITablesController>
    {
    }
}
