/*
 * Model for the magic item reward window. The constructor looks up the item's settings in
 * ConfigMagicItems once and caches the icon and localization key, which the getters then return
 * without further lookups. Back closes the window without being blocked.
 */
using PatrolCafe.Cafe.Items;
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class MagicItemRewardWindowModel : BaseInitableWindowModel<MagicItemRewardWindowData>
    {
        private readonly Items _item;
        private readonly Sprite _itemSprite;
        private readonly string _localizationKey;
        private readonly ConfigMagicItems _configMagicItem;

        public MagicItemRewardWindowModel(MagicItemRewardWindowData magicMagicItemRewardWindowData, ConfigMagicItems configMagicItem) : base(magicMagicItemRewardWindowData)
        {
            _configMagicItem = configMagicItem;
            _item = magicMagicItemRewardWindowData.Item;
            var itemsSetting = _configMagicItem.GetMagicItemSettings(_item);
            _itemSprite = itemsSetting.ItemIcon;
            _localizationKey = itemsSetting.LocalizationKey;
        }

        public override bool CanBeClosedWithBack => true;
        public override bool IsClosingWithBackBlocked => false;

        public Items Item => _item;
        public string LocalizationKey => _localizationKey;
        public Sprite ItemSprite => _itemSprite;
    }
}
