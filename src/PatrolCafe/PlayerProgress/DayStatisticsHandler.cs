/*
 * Accumulates one day's earnings, magic ingredient counts and chosen magic item, and Reset clears
 * all three for a new day.
 */
using System.Collections.Generic;
using PatrolCafe.Cafe.Items;
using PatrolCafe.Config;
using System.Linq;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    /// <summary>
    /// Handler for collecting statistics that is only for one day
    /// </summary>
    public class DayStatisticsHandler
    {
        private int _dayMoney;
        private Items _dayMagicItem;
        private List<MagicIngredient> _dayMagicIngredients = new List<MagicIngredient>();

        public int DayMoney => _dayMoney;
        public Items MagicItem => _dayMagicItem;
        /// <summary>
        /// Items.None marks that no item is set, and Reset returns to it.
        /// </summary>
        public bool HasMagicItem => _dayMagicItem != Items.None;
        
        public void Reset()
        {
            _dayMoney = 0;
            _dayMagicIngredients.Clear();
            _dayMagicItem = Items.None;
        }
        
        public void AddMoney(int count)
        {
            // Zero and negative amounts are logged and ignored, so the day total never goes down
            // through this method.
            if (count <= 0)
            {
                Debug.LogError("You are trying to add negative or zero value to money statistic counter!");
                return;
            }
            
            _dayMoney += count;
        }
        
        /// <summary>
        /// Counts merge by ingredient id, so two calls for the same id add up; count is added as
        /// given, so a negative value lowers the stored count.
        /// </summary>
        public void AddMagicIngredients(IngredientId id, int count)
        {
            var mi = _dayMagicIngredients.FirstOrDefault(i => id == i.IngredientId);
            if (mi != null)
            {
                mi.Count += count;
            }
            else
            {
                _dayMagicIngredients.Add(new MagicIngredient(id, count));
            }
        }

        public void SetMagicItem(Items item)
        {
            _dayMagicItem = item;
        }

        /// <summary>
        /// Reading an unknown id also adds a zero entry for it, so this lookup changes the list; a
        /// later AddMagicIngredients for that id reuses the entry.
        /// </summary>
        public int GetIngredientCount(IngredientId id)
        {
            var mi = _dayMagicIngredients.FirstOrDefault(i => id == i.IngredientId);
            if (mi == null)
            {
                mi = new MagicIngredient(id, 0);
                _dayMagicIngredients.Add(mi);
            }

            return mi.Count;
        }
    }
}
