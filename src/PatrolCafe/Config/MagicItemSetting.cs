/*
 * Serializable entry that links an Items value to its icon sprite and a localization key;
 * ConfigMagicItems keeps a list of these entries and looks them up by Item.
 */
using System;
using PatrolCafe.Cafe.Items;
using UnityEngine;

namespace PatrolCafe.Config
{
    [Serializable]
    public class MagicItemSetting
    {
        [SerializeField]
        private Items _item;

        [SerializeField]
        private Sprite _itemIcon;
        
        [SerializeField]
        private string _localizationKey;

        #region ctor

        /// <summary>
        /// Sets only the item; the icon and the localization key stay unset until assigned.
        /// </summary>
        public MagicItemSetting(Items item)
        {
            _item = item;
        }

        #endregion
        
        #region public

        public Items Item
        {
            get { return _item; }
            set { _item = value; }
        }

        public Sprite ItemIcon
        {
            get { return _itemIcon; }
            set { _itemIcon = value; }
        }

        public string LocalizationKey
        {
            get { return _localizationKey; }
            set { _localizationKey = value; }
        }

        #endregion
    }
}
