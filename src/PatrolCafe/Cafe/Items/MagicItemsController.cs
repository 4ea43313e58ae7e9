/*
 * Drives one view per magic item from its model: each pair update shows the view only while the
 * model reports the item as owned.
 */
using System.Collections.Generic;
using DRARITEC.MVC;

namespace PatrolCafe.Cafe.Items
{
    public class MagicItemsController : BaseMultipleController<MagicItemModel, MagicItemView>
    {
        public MagicItemsController(IEnumerable<ModelView<MagicItemModel, MagicItemView>> modelsViews) : base(modelsViews)
        {
        }

        protected override void UpdatingModelView(MagicItemModel model, MagicItemView view)
        {
            base.UpdatingModelView(model, view);
            view.SetActive(model.HasItem);
        }
    }
}
