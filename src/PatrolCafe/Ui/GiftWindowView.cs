/*
 * Gift window view showing the ingredient icon and its localized name, with buttons for taking the
 * gift and for doubling it. Clicks are stored as flags, and only the double-gift flag is cleared
 * on DoUpdate. SetButtonDoubleGiftActive swaps the double button for a placeholder image and
 * enlarges the remaining buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityUi.Localization;

namespace PatrolCafe.Ui
{
    public class GiftWindowView : BaseWindowView
    {
        [SerializeField] private Text _textGift;
        [SerializeField] private Image _magicIngredientimage;
        [SerializeField] private GameObject _imageDoubleGift;
        [SerializeField] private GameObject _buttonsRoot;
        [SerializeField] private Button _buttonDoubleGift;
        [SerializeField] private Button _buttonGetGift;
        [SerializeField] private float _buttonScaleMultiplier = 1.5f;

        public bool IsButtonDoubleGiftClicked { get; private set; }
        public bool IsDoubleGiftActive { get; private set; }
        public bool IsGetGiftButtonClicked { get; private set; }

        public void Init(Sprite sprite, string nameLocKey)
        {
            _magicIngredientimage.sprite = sprite;
            _textGift.text = Localization.Get(nameLocKey);
            // Listeners are attached here rather than in Awake, so clicks are recorded only after
            // Init.
            _buttonDoubleGift.onClick.AddListener(() => IsButtonDoubleGiftClicked = true);
            _buttonGetGift.onClick.AddListener(() => IsGetGiftButtonClicked = true);
        }

        public override void DoUpdate()
        {
            base.DoUpdate();

            IsButtonDoubleGiftClicked = false;
        }

        public void SetButtonDoubleGiftActive(bool active)
        {
            IsDoubleGiftActive = active;
            _buttonDoubleGift.gameObject.SetActive(active);
            // Exactly one of the double button and its placeholder image is visible.
            _imageDoubleGift.SetActive(!active);

            if (!active)
            {
                // Multiplies the current scale, so each call with false enlarges it again: with
                // the default 1.5, a scale of 1 becomes 1.5, then 2.25. The controller calls this
                // only when the state differs from IsDoubleGiftActive.
                _buttonsRoot.transform.localScale *= _buttonScaleMultiplier;
            }
        }
    }
}
