/*
 * Combines saved and staged magic items: HasItem is true if either holds the item, and AddItem
 * only stages it in the temporary list, so it reaches MagicItemsProgress only when the temporary
 * progress is merged.
 */
using PatrolCafe.Cafe.Items;

namespace PatrolCafe.PlayerProgress
{
    public class MagicItemsProgressWithTemp : IMagicItemsProgress
    {
        private readonly MagicItemsProgress _magicItemsProgress;
        private readonly MagicItemsTempProgress _magicItemsTempProgress;

        public MagicItemsProgressWithTemp(MagicItemsProgress magicItemsProgress, MagicItemsTempProgress magicItemsTempProgress)
        {
            _magicItemsProgress = magicItemsProgress;
            _magicItemsTempProgress = magicItemsTempProgress;
        }

        public bool HasItem(Items item)
        {
            return _magicItemsProgress.HasItem(item) || _magicItemsTempProgress.HasItem(item);
        }

        public void AddItem(Items item)
        {
            _magicItemsTempProgress.AddItem(item);
        }
    }
}
