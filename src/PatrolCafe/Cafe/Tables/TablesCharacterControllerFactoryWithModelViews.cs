/*
 * Zenject factory whose only parameter is the model-view sequence. It has no body, so the
 * controller is built through the container.
 */
using System.Collections.Generic;
using DRARITEC.MVC;
using Zenject;

namespace PatrolCafe.Cafe.Tables
{
    public class TablesCharacterControllerFactoryWithModelViews : Factory<IEnumerable<ModelView<ITableModel, ITableCharacterView>>, ITablesCharacterController>
    {

    }
}
