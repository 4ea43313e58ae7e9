/*
 * Shows the cost of unlocking or upgrading a room and reports clicks on its button. Each
 * requirement row, ingredient or money, is shown only for a positive count. An affordable row is
 * drawn in full color with a check. A short row is faded to _disableAlpha and makes the button
 * non-interactable. The shared enabled and disabled button visuals follow that interactable state
 * after each row. The unlock or upgrade flag picks the title, the button text and whether the
 * magic item icon appears, so SetIsUnlock has to be called before those setters.
 */
using PatrolCafe.Config;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui
{
    public class UnlockUpgradeRoomWindowView : BaseWindowView
    {
        [Header("Магические ингридиенты")]
        [Space]
        [SerializeField]
        private MagicIngredientsRequirementsView[] _magicIngredients;
        [Space]
        [Header("Нстройки окна")]
        [SerializeField]
        private float _disableAlpha = 0.3f;
        [Space]
        [Header("Магический предмет и золото")]
        [SerializeField]
        private RequirementsObjectsView _magicItemData;
        [SerializeField]
        private RequirementsObjectsView _moneyData;
        [SerializeField]
        private Button _unlockButton;
        [SerializeField]
        private Transform _exitButton;
        [SerializeField]
        private GameObject _buttonEnable;
        [SerializeField]
        private GameObject _buttonDisable;
        [SerializeField]
        private Image _backgroundImage;
        [SerializeField]
        private Text _roomName;
        [SerializeField]
        private Text _roomTitle;
        [SerializeField]
        private Text _enableText;
        [SerializeField]
        private Text _disableText;
        [SerializeField]
        private string _unlockLocalizationKey;
        [SerializeField]
        private string _upgradeLocalizationKey;
        private bool _isUnlock;

        public Vector3 ButtonPosition => _unlockButton.transform.position;

        public Vector3 ExitButtonPosition => _exitButton.position;

        public bool IsUpgradeButtonButtonClick { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            _unlockButton.onClick.AddListener(OnButtonClick);
            // All ingredient icons start hidden, so only rows later given a positive count appear.
            ResetComponents();
        }

        public override void DoUpdate()
        {
            base.DoUpdate();
            // The click flag is cleared on each update pass, so a click is reported only until the
            // next DoUpdate. The listener added in Awake raises it.
            IsUpgradeButtonButtonClick = false;
        }

        public void SetMagicIngredient(IngredientId id, int count, bool isEnough)
        {
            SetData(count, isEnough, GetComponent(id));
        }

        public void SetMoneyRequired(int moneyCount, bool isEnough)
        {
            SetData(moneyCount, isEnough, _moneyData);
        }

        public void SetMagicItemData(Sprite magicItemIcon)
        {
            // The item icon is shown only for an unlock that has a sprite. For an upgrade, or when
            // no item is required, it is hidden.
            if(magicItemIcon == null || !_isUnlock)
            {
                _magicItemData.Image.gameObject.SetActive(false);
            }
            else
            {
                _magicItemData.Image.sprite = magicItemIcon;
                _magicItemData.Checker.SetActive(true);
            }
        }

        public void SetBacgroundSprite(Sprite sprite)
        {
            _backgroundImage.sprite = sprite;
        }

        public void SetRoomName(string roomName)
        {
            _roomName.text = roomName;
        }

        public void SetIsUnlock(bool isUnlock)
        {
            _isUnlock = isUnlock;
            InitializeButtonText();
        }

        public void SetUnlockUpgradeLabels(string unlockTitle, string upgradeTitle)
        {
            // Only one of the two title keys is localized, picked by the flag from SetIsUnlock.
            var text = _isUnlock ? UnityUi.Localization.Localization.Get(unlockTitle) : UnityUi.Localization.Localization.Get(upgradeTitle);
            _roomTitle.text = text;
        }

        private void ResetComponents()
        {
            foreach (var item in _magicIngredients)
            {
                item.Image.gameObject.SetActive(false);
            }
        }

        private void OnButtonClick()
        {
            IsUpgradeButtonButtonClick = true;
        }

        private void SetData(int requiredCount, bool isEnough, RequirementsObjectsView data)
        {
            // A count of zero or less means the row is not required, so its icon is hidden and the
            // button state is left as it is.
            if (requiredCount > 0)
            {
                data.Image.gameObject.SetActive(true);
                if (!isEnough)
                {
                    var color = data.Image.color;
                    // No method here sets interactable back to true, so a single short row leaves
                    // the button disabled.
                    _unlockButton.interactable = false;
                    data.NotEnoughCountText.text = $"{requiredCount}";
                    color.a = _disableAlpha;
                    data.Image.color = color;

                    InitializeEnoughState(false, data);
                }
                else
                {
                    // An affordable row is reset to opaque white in case an earlier call faded it.
                    data.Image.color = Color.white;
                    data.Image.gameObject.SetActive(true);
                    data.EnoughCountText.text = $"{requiredCount}";

                    InitializeEnoughState(true, data);
                }
            }
            else
            {
                data.Image.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Looks up the row for an ingredient id. It logs an error and returns null when no such
        /// row is set in the inspector.
        /// </summary>
        private MagicIngredientsRequirementsView GetComponent(IngredientId ingredientId)
        {
            var component = _magicIngredients.FirstOrDefault(p => p.IngredientId == ingredientId);
            if(component == null)
            {
                Debug.LogErrorFormat("Dont have component of this ID {0}", ingredientId);
                return null;
            }

            return component;
        }

        private void InitializeEnoughState(bool isEnough, RequirementsObjectsView data)
        {
            data.Checker.SetActive(isEnough);
            data.NotEnoughGameObject.SetActive(!isEnough);
            data.EnoughGameObject.SetActive(isEnough);
            data.EnoughCountText.gameObject.SetActive(isEnough);
            data.NotEnoughCountText.gameObject.SetActive(!isEnough);
            // The shared button texts and states follow the button's interactable state, which
            // any short row turns off.
            var isButtonOn = _unlockButton.interactable;
            _enableText.gameObject.SetActive(isButtonOn);
            _disableText.gameObject.SetActive(!isButtonOn);
            _buttonDisable.SetActive(!isButtonOn);
            _buttonEnable.SetActive(isButtonOn);
        }

        private void InitializeButtonText()
        {
            // Both button labels get the same text; only their visibility differs with the button
            // state.
            var text = _isUnlock ? UnityUi.Localization.Localization.Get(_unlockLocalizationKey) : UnityUi.Localization.Localization.Get(_upgradeLocalizationKey);
            _enableText.text = text;
            _disableText.text = text;
        }
    }
}
