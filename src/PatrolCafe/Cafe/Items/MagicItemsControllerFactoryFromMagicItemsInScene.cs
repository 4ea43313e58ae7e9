/*
 * Builds the magic items controller from the item views in the scene. One model is created per
 * view, for that view's own item type, and paired with it by index; the pairs are then passed as a
 * sequence to the model-view factory.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using Zenject;

namespace PatrolCafe.Cafe.Items
{
    public class MagicItemsControllerFactoryFromMagicItemsInScene : IFactory<MagicItemsController>
    {
        private readonly List<MagicItemView> _magicItemViews;
        private readonly MagicItemModelFactory _magicItemModelFactory;
        private readonly MagicItemsControllerFactoryWithModelViews _magicItemsControllerFactory;
    
        public MagicItemsControllerFactoryFromMagicItemsInScene(
            List<MagicItemView> magicItemViews,
            MagicItemModelFactory magicItemModelFactory,
            MagicItemsControllerFactoryWithModelViews magicItemsControllerFactory
        )
        {
            _magicItemViews = magicItemViews;
            _magicItemModelFactory = magicItemModelFactory;
            _magicItemsControllerFactory = magicItemsControllerFactory;
        }

        public MagicItemsController Create()
        {
            // An empty view list gives a controller with no pairs, and views sharing an item type
            // each get their own model.
            var modelViews = new ModelView<MagicItemModel, MagicItemView>[_magicItemViews.Count];
            for (var i = 0; i < modelViews.Length; i++)
            {
                var view = _magicItemViews[i];
                var model = _magicItemModelFactory.Create(view.Type);
                modelViews[i] = new ModelView<MagicItemModel, MagicItemView>(model, view);
            }
            
            return _magicItemsControllerFactory.Create(modelViews.AsEnumerable());
        }
    }
}
