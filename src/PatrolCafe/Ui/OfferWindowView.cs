/*
 * Exposes the purchase button's click as a flag, which the listener sets and DoUpdate clears after
 * the base update. It also passes the price to a code localizer for the full-version text.
 */
using DRARITEC.MVC;
using PatrolCafe.Wardrobe;
using UnityEngine;
using UnityEngine.UI;
using UnityUi.Localization;

namespace PatrolCafe.Ui
{
	public class OfferWindowView : BaseWindowView
	{
		[SerializeField]
		private Button _buttonPurchase;
		[SerializeField]
		private UiTextCodeLocalizer _fullVersionText;

		public bool IsButtonPurchaseClicked { get; private set; }

		protected override void Awake()
		{
			base.Awake();
			
			_buttonPurchase.onClick.AddListener(() => IsButtonPurchaseClicked = true);
		}

		public override void DoUpdate()
		{
			base.DoUpdate();
			
			IsButtonPurchaseClicked = false;
		}

		public void SetFullVersionPrice(string price)
		{
			_fullVersionText.Localize(price);
		}
	}
}
