/*
 * Zenject factory that creates the magic items controller from prepared model-view pairs.
 */
using System.Collections.Generic;
using DRARITEC.MVC;
using Zenject;

namespace PatrolCafe.Cafe.Items
{
    public class MagicItemsControllerFactoryWithModelViews : Factory<IEnumerable<ModelView<MagicItemModel, MagicItemView>>, MagicItemsController>
    {
    }
}
