/*
 * Saved list of magic items the player owns, created on first use. AddItem keeps the list free of
 * duplicates and marks the part changed only when a new item is added.
 */
using System.Collections.Generic;
using PatrolCafe.Cafe.Items;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    public class MagicItemsProgress : BaseProgressPart, IMagicItemsProgress
    {
        [SerializeField] private List<Items> _magicItems;

        private List<Items> MagicItems
        {
            get
            {
                if (_magicItems == null)
                {
                    _magicItems = new List<Items>();
                }

                return _magicItems;
            }
        }

        public bool HasItem(Items item)
        {
            return MagicItems.Contains(item);
        }

        public void AddItem(Items item)
        {
            if (MagicItems.Contains(item))
            {
                return;
            }

            MagicItems.Add(item);
            IsChanged = true;
        }
    }
}
