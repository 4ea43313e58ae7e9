/*
 * HUD panel for the purchase offer. Button callbacks raise click flags that stay set until the
 * next DoUpdate clears them, SetShown toggles the panel, and SetFullVersionPrice hands the price
 * string to the localized text.
 */
using DRARITEC.MVC;
using UnityEngine;
using UnityEngine.UI;
using UnityUi.Localization;

namespace PatrolCafe.Ui
{
    public class CafeHudPurchaseView : BaseViewMonoBehaviour
    {
        [SerializeField]
        private Button _buttonPurchase;
        [SerializeField]
        private Button _buttonShowOffer;
        [SerializeField]
        private UiTextCodeLocalizer _fullVersionText;

        public bool IsButtonPurchaseClicked { get; private set; }
        public bool IsButtonShowOfferClicked { get; private set; }

        private void Awake()
        {
            _buttonPurchase.onClick.AddListener(() => IsButtonPurchaseClicked = true);
            _buttonShowOffer.onClick.AddListener(() => IsButtonShowOfferClicked = true);
        }

        public override void DoUpdate()
        {
            base.DoUpdate();
            IsButtonPurchaseClicked = false;
            IsButtonShowOfferClicked = false;
        }

        public void SetShown(bool show)
        {
            // SetActive is called only when the requested state differs from the current one.
            bool isShown = gameObject.activeSelf;
            if (isShown != show)
            {
                gameObject.SetActive(show);
            }
        }

        public void SetFullVersionPrice(string price)
        {
            _fullVersionText.Localize(price);
        }
    }
}
