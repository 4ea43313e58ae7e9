/*
 * Presents the wardrobe window (caption, showcase image, dress and hair icon rows, arrows and
 * purchase buttons) and turns clicks into flags that a caller polls. Setters push state in.
 * SetDressIcons and SetHairIcons must run before UpdateIconsStatuses or SetChosenClothes, because
 * they build the type-to-icon maps those methods index. Button listeners set flags when a click
 * happens. DoLateUpdate then copies icon and buy-button clicks into properties and clears the
 * arrow, full-version and info flags, so those flags stay true only until the next late update.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Wardrobe;
using UnityEngine;
using UnityEngine.UI;
using UnityUi.Localization;

namespace PatrolCafe.Ui
{
    public class WardrobeWindowView : BaseWindowView
    {
        [SerializeField]
        Text _girlName;

        [SerializeField]
        RawImage _showcaseTexture;

        [SerializeField]
        RectTransform _showCaseRect;

        [SerializeField]
        WardrobeWindowButtonView _buyButton;

        [SerializeField]
        Button _buttonPurchaseFullVersion;

        [SerializeField]
        Button _infoButton;

        [SerializeField]
        UiTextCodeLocalizer _buttonPurchaseText;

        [SerializeField]
        Button _leftButton;

        [SerializeField]
        Button _rightButton;

        [SerializeField]
        GameObject _leftButtonPlace;

        [SerializeField]
        GameObject _rightButtonPlace;

        [SerializeField]
        List<WardrobeWindowClothIcon> _dressIcons;

        [SerializeField]
        List<WardrobeWindowClothIcon> _hairIcons;

        /// <summary>
        /// Built from the serialized icon lists by SetDressIcons and SetHairIcons, and null until
        /// then.
        /// </summary>
        Dictionary<ClothesTypes, WardrobeWindowClothIcon> _dressIconsDic;
        Dictionary<ClothesTypes, WardrobeWindowClothIcon> _hairIconsDic;

        public Vector2 ShowcaseWindowSize => new Vector2(_showCaseRect.rect.width, _showCaseRect.rect.height);
        /// <summary>
        /// Keeps the type of the last dress icon whose choose button was clicked; DoLateUpdate
        /// never resets it.
        /// </summary>
        public ClothesTypes ToggledDress { get; private set; }
        public ClothesTypes ToggledHair { get; private set; }

        public bool IsBuyButtonClicked { get; private set; }
        public bool IsLeftButtonClicked { get; private set; }
        public bool IsRightButtonClicked { get; private set; }
        public bool IsButtonPurchaseFullVersionClicked { get; private set; }
        public bool IsInfoButtonClicked { get; private set; }

        protected override void Awake()
        {
            base.Awake();

            _leftButton.onClick.AddListener(OnLeftButtonClicked);
            _rightButton.onClick.AddListener(OnRightButtonClicked);
            _buttonPurchaseFullVersion.onClick.AddListener(() => { IsButtonPurchaseFullVersionClicked = true; });
            _infoButton.onClick.AddListener(() => { IsInfoButtonClicked = true; });
        }

        public void SetIsFullVersionRequired(bool isFullVersionRequired)
        {
            // Exactly one of the full-version purchase button and the buy button ends up active.
            _buttonPurchaseFullVersion.gameObject.SetActive(isFullVersionRequired);
            _buyButton.gameObject.SetActive(!isFullVersionRequired);
        }

        public void SetFullVersionPrice(string price)
        {
            _buttonPurchaseText.Localize(price);
        }

        public void SetCaption(string girlName)
        {
            _girlName.text = girlName;
        }

        public void SetShowcaseTexture(Texture texture)
        {
            _showcaseTexture.texture = texture;
            var color = _showcaseTexture.color;
            // A null texture makes the image fully transparent rather than deactivating its
            // object.
            color.a = texture == null ? 0 : 1;
            _showcaseTexture.color = color;
        }

        public void SetDressIcons(IEnumerable<ClothesIconInfo> dressIcons)
        {
            // Icons are filled in order. More infos than serialized icons throws
            // ArgumentOutOfRangeException, and icons after the last info are not initialized here.
            var i = 0;
            foreach (var dressIcon in dressIcons)
            {
                _dressIcons[i].Init(dressIcon);
                ++i;
            }
            // Every serialized icon is keyed, whether initialized or not; two icons with the same
            // ClothType make ToDictionary throw ArgumentException.
            _dressIconsDic = _dressIcons.ToDictionary(x => x.ClothType);
        }

        public void SetHairIcons(IEnumerable<ClothesIconInfo> hairIcons)
        {
            var i = 0;
            foreach (var hairIcon in hairIcons)
            {
                _hairIcons[i].Init(hairIcon);
                ++i;
            }
            _hairIconsDic = _hairIcons.ToDictionary(x => x.ClothType);
        }

        public void UpdateIconsStatuses(Dictionary<ClothesTypes, ClothStatus> statuses)
        {
            foreach (var pair in statuses)
            {
                var clothType = pair.Key;
                var status = pair.Value;
                // Each status key is looked up in both maps, so it must be present among both the
                // dress and the hair icons, or KeyNotFoundException is thrown.
                _dressIconsDic[clothType].UpdateStatus(status);
                _hairIconsDic[clothType].UpdateStatus(status);
            }
        }

        public void SetChosenClothes(ClothesTypes dress, ClothesTypes hair)
        {
            _dressIconsDic[dress].SetToggled();
            _hairIconsDic[hair].SetToggled();
        }

        public void UpdateArrows(bool needToShow)
        {
            _leftButtonPlace.SetActive(needToShow);
            _rightButtonPlace.SetActive(needToShow);
        }

        public void UpdateBuyButtonState(WardrobeWindowButtonInfo buttonInfo)
        {
            _buyButton.UpdateState(buttonInfo);
        }

        public void UpdateUnlockInfo(bool isUnlocked, int bonus)
        {
            // The info button shows when the item is locked or a bonus applies: unlocked with
            // bonus 0 hides it, and unlocked with bonus 5 shows it.
            var isEnabled = !isUnlocked || bonus > 0;
            _infoButton.gameObject.SetActive(isEnabled);
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();

            foreach (var dressIcon in _dressIcons)
            {
                // The click flag is read before the icon's own DoLateUpdate runs; if several icons
                // report a click in one pass, the last one in list order wins.
                if (dressIcon.IsChooseButtonClicked)
                {
                    ToggledDress = dressIcon.ClothType;
                }

                dressIcon.DoLateUpdate();
            }

            foreach (var hairIcon in _hairIcons)
            {
                if (hairIcon.IsChooseButtonClicked)
                {
                    ToggledHair = hairIcon.ClothType;
                }

                hairIcon.DoLateUpdate();
            }

            // Copied on every late update, so it reflects the buy button's state before its
            // DoLateUpdate and holds until the next call.
            IsBuyButtonClicked = _buyButton.IsClicked;
            _buyButton.DoLateUpdate();

            // These flags were set by listeners since the last call; clearing them here limits
            // each click to the span up to this late update.
            IsLeftButtonClicked = false;
            IsRightButtonClicked = false;
            IsButtonPurchaseFullVersionClicked = false;
            IsInfoButtonClicked = false;
        }

        private void OnLeftButtonClicked()
        {
            IsLeftButtonClicked = true;
        }

        private void OnRightButtonClicked()
        {
            IsRightButtonClicked = true;
        }
    }
}
