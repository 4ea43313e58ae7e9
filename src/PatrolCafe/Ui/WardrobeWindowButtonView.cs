/*
 * Renders the wardrobe buy button from a WardrobeWindowButtonInfo and reports clicks. UpdateState
 * switches between the buy and put-on areas and picks sprites and colors by status. The click
 * handler raises IsClicked, and DoLateUpdate clears it, so a click stays visible only until the
 * next late update.
 */
using DRARITEC.MVC;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class WardrobeWindowButtonView : BaseViewMonoBehaviour
    {
        [SerializeField]
        private Sprite _normalSprite = null;
        [SerializeField]
        private Sprite _disabledSprite = null;
        [SerializeField]
        private Image _buyButtonImage = null;
        [SerializeField]
        private Color _enoughMoneyColor = default(Color);
        [SerializeField]
        private Color _notEnoughMoneyColor = default(Color);
        [Space]
        [SerializeField]
        private Outline _outline = null;
        [SerializeField]
        private Color _unlockedOutlineTextColor = default(Color);
        [SerializeField]
        private Color _lockedOutlineTextColor = default(Color);
        [SerializeField]
        private Image _coinImage = null;
        [SerializeField]
        private Sprite _unlockedCoinSprite = null;
        [SerializeField]
        private Sprite _lockedCoinSprite = null;
        [Space]
        [SerializeField]
        private Text _priceText = null;
        [SerializeField]
        private GameObject _buyPlace = null;
        [SerializeField]
        private GameObject _putOnPlace = null;
        [SerializeField]
        private Button _button = null;

        public bool IsClicked { get; private set; }

        private void Awake()
        {
            _button.onClick.AddListener(OnButtonClicked);
        }

        /// <summary>
        /// Purchased shows the put-on area instead of the buy area. Locked greys the button, coin
        /// and outline and makes the button non-interactable. For example, PurchaseAvailable with
        /// cost 120 and HasEnoughMoney false gives the normal sprite, the price "120" in the
        /// not-enough color and a clickable button.
        /// </summary>
        public void UpdateState(WardrobeWindowButtonInfo buttonInfo)
        {
            var isPurchased = buttonInfo.Status == ClothStatus.Purchased;
            var isLocked = buttonInfo.Status == ClothStatus.Locked;
            _buyPlace.SetActive(!isPurchased);
            _putOnPlace.SetActive(isPurchased);
            _buyButtonImage.sprite = isLocked ? _disabledSprite : _normalSprite;
            _priceText.text = buttonInfo.Cost.ToString();
            // The price takes the not-enough color when the item is locked or when money is short,
            // so a locked item never shows as affordable.
            _priceText.color = isLocked || !buttonInfo.HasEnoughMoney ? _notEnoughMoneyColor : _enoughMoneyColor;
            _outline.effectColor = isLocked ? _lockedOutlineTextColor : _unlockedOutlineTextColor;
            _coinImage.sprite = isLocked ? _lockedCoinSprite : _unlockedCoinSprite;
            _button.interactable = !isLocked;
        }

        public override void DoLateUpdate()
        {
            base.DoLateUpdate();

            IsClicked = false;
        }

        private void OnButtonClicked()
        {
            IsClicked = true;
        }
    }
}
