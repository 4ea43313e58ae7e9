/*
 * Magic item catalogue: Settings creates its list lazily, and GetMagicItemSettings returns the
 * first entry for an item, or null.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Items;
using UnityEngine;

namespace PatrolCafe.Config
{
    public class ConfigMagicItems : UnityEngine.ScriptableObject
    {
        [SerializeField]
        private List<MagicItemSetting> _settings;

        #region public

        public List<MagicItemSetting> Settings
        {
            get { return _settings ?? (_settings = new List<MagicItemSetting>()); }
        }

        public MagicItemSetting GetMagicItemSettings(Items item)
        {
            // Goes through Settings rather than the field, so a null list becomes an empty one
            // instead of causing an exception.
            return Settings.FirstOrDefault(p => p.Item == item);
        }

        #endregion
    }
}
