/*
 * Builds the character tables controller from the views found in the scene. It gives each view a
 * new model from TableModelFactory and passes the pairs to the model-view factory. Create can be
 * called more than once, and each call makes fresh models for the same views.
 */
using System.Collections.Generic;
using DRARITEC.MVC;
using Zenject;


namespace PatrolCafe.Cafe.Tables
{
    public class TablesCharacterControllerFactoryFromTablesInScene : IFactory<ITablesCharacterController>
    {
        private readonly List<TableCharacterView> _tableViews;
        private readonly TableModelFactory            _tableModelFactory;
        private readonly TablesCharacterControllerFactoryWithModelViews _tableControllerFactory;

        public TablesCharacterControllerFactoryFromTablesInScene(List<TableCharacterView>                    tableViews,
                                                                 TableModelFactory                           tableModelFactory,
                                                                 TablesCharacterControllerFactoryWithModelViews tableControllerFactory)
        {
            _tableViews         = tableViews;
            _tableModelFactory  = tableModelFactory;
            _tableControllerFactory = tableControllerFactory;
        }


        public ITablesCharacterController Create()
        {
            // There is one pair per view and pairs keep the list's order, so index i always links
            // view i with a new model.
            var ms = new ModelView<ITableModel, ITableCharacterView>[_tableViews.Count];
            
            for (var i = 0; i < ms.Length; i ++)
            {
                var m = _tableModelFactory.Create();
                ms[i] = new ModelView<ITableModel, ITableCharacterView>(m, _tableViews[i]);
            }

            return _tableControllerFactory.Create(ms);
        }
    }
}
