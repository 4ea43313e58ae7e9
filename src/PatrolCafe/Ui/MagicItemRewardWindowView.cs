/*
 * Reward window view that shows the item's icon and its name, localized from the given key;
 * InitializeWindow sets both once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityUi.Localization;

namespace PatrolCafe.Ui
{
    public class MagicItemRewardWindowView : BaseWindowView
    {
        [SerializeField] private Text _itemName;
        [SerializeField] private Image _itemImage;

        public void InitializeWindow(Sprite itemSprite, string localization)
        {
            _itemImage.sprite = itemSprite;
            _itemName.text = Localization.Get(localization);
        }
    }
}
