/*
 * Model for one magic item: it stores the item type and, on every HasItem read, asks the progress
 * service whether the player has the item, caching nothing. Update and LateUpdate do nothing.
 */
using PatrolCafe.PlayerProgress;

namespace PatrolCafe.Cafe.Items
{
    public class MagicItemModel : DRARITEC.MVC.IModel
    {
        private readonly IMagicItemsProgress _magicItemsProgress;
        private readonly Items _type;

        public MagicItemModel(IMagicItemsProgress magicItemsProgress, Items type)
        {
            _type = type;
            _magicItemsProgress = magicItemsProgress;
        }

        public bool HasItem => _magicItemsProgress.HasItem(Type);
        public Items Type => _type;

        public void Update()
        {
        }

        public void LateUpdate()
        {
        }
    }
}
