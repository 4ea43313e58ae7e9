/*
 * Stages magic items gained this session. Reset drops them and Merge adds each one to
 * MagicItemsProgress.
 */
using System.Collections.Generic;
using PatrolCafe.Cafe.Items;

namespace PatrolCafe.PlayerProgress
{
    public class MagicItemsTempProgress : BaseTempProgress
    {
        private readonly MagicItemsProgress _magicItemsProgress;
        private readonly List<Items> _tempItems;

        public MagicItemsTempProgress(MagicItemsProgress magicItemsProgress)
        {
            _magicItemsProgress = magicItemsProgress;
            _tempItems = new List<Items>();
        }

        public void AddItem(Items item)
        {
            // No duplicate check here; repeats collapse at merge because
            // MagicItemsProgress.AddItem ignores items it already has.
            _tempItems.Add(item);
        }

        public bool HasItem(Items item)
        {
            return _tempItems.Contains(item);
        }

        public override void Reset()
        {
            _tempItems.Clear();
        }

        protected override void Merge()
        {
            foreach (var tempItem in _tempItems)
            {
                _magicItemsProgress.AddItem(tempItem);
            }
        }
    }
}
