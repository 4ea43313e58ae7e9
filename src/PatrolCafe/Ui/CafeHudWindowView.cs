/*
 * Unity view for the cafe HUD. Each button listener only raises a flag property, which the
 * controller reads; DoUpdate first steps the child views and then clears those flags. The purchase
 * flags come from the purchase subview. The view owns the money counter, the ingredient counters
 * and the purchase subview, and forwards DoUpdate and DoLateUpdate to them by hand. Most setters
 * call SetActive only when the wanted state differs from the current one.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Ui;
using DG.Tweening;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Magic;
using PatrolCafe.Config;
using PatrolCafe.Time;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace PatrolCafe.Ui
{
    public class CafeHudWindowView : BaseWindowView
    {

        #region Fields

        [SerializeField]
		private Text _textMoney;
		
		[SerializeField]
		private Text _storyDay;

		[SerializeField]
		private Button _magicMenuButton;

		[SerializeField]
		private Button _roomUnlockButton;

		[SerializeField]
		private Button _roomUpgradeButton;
		
		[SerializeField]
		private Button _storyButton;
		
		[SerializeField]
		private Button _buttonSettings;

        /// <summary>
        /// Several nodes may share an ingredient id; SetMagicIngredients updates all of them.
        /// </summary>
        [SerializeField]
        private List<MagicIngredientHudView> _magicIngredientViewNodes;
		
		[SerializeField]
        private Button _buttonWardrobe;

        [SerializeField]
        private CafeHudResourceView _moneyView;

        [SerializeField]
        private MagicImagesProgress _magicImagesProgress;

        [SerializeField]
        private GameObject _moneyFxObj;

        [Space]
        [SerializeField]
        private CafeHudPurchaseView _cafeHudPurchaseView;

        #endregion

        #region Properties

        public bool IsMagicMenuButtonClicked { get; private set; }

        public bool IsRoomUnlockButtonClicked { get; private set; }

        public bool IsRoomUpgradeButtonClicked { get; private set; }
		
		public bool IsStoryButtonClicked { get; private set; }

        public bool IsButtonPurchaseClicked { get { return _cafeHudPurchaseView.IsButtonPurchaseClicked; } }

		public bool IsButtonShowOfferClicked { get { return _cafeHudPurchaseView.IsButtonShowOfferClicked; } }
		
		public bool IsButtonSettingsClicked { get; private set; }
        
        public bool IsButtonWardrobeClicked { get; private set; }

        public Vector3 UpgradeButtonPosition { get { return _roomUpgradeButton.transform.position; } }

        /// <summary>
        /// The money counter's target value, not the number on screen.
        /// </summary>
        public int MoneyValue { get { return _moneyView.Value; } }

        #endregion

        #region Methods Unity

        protected override void Awake()
        {
            base.Awake();
			// Listeners are added once; each one only sets its flag for the controller to read.
			_magicMenuButton.onClick.AddListener(OnMagicMenuButtonClicked);
			_roomUnlockButton.onClick.AddListener(OnUnlockButtonClicked);
            _roomUpgradeButton.onClick.AddListener(OnUpgradeButtonCliked);
			_storyButton.onClick.AddListener(OnStoryButtonCliked);
			_buttonSettings.onClick.AddListener(OnSettingsButtonClicked);
			_buttonWardrobe.onClick.AddListener(OnWardrobeButtonClicked);
        }

        public override void DoUpdate()
        {
            base.DoUpdate();
            // Child views are stepped before the click flags are cleared.
            UpdateViews();
            IsMagicMenuButtonClicked = false;
            IsRoomUpgradeButtonClicked = false;
            IsRoomUnlockButtonClicked = false;
            IsStoryButtonClicked = false;
			IsButtonSettingsClicked = false;
			IsButtonWardrobeClicked = false;
        }
		
		public override void DoLateUpdate()
		{
			base.DoLateUpdate();
			LateUpdateViews();
		}

		#endregion

		#region Methods

		public void SetMagicIngredients(List<MagicIngredient> magicIngredients, bool isAnimate = true)
        {
            foreach (var magicIngredient in magicIngredients)
            {
                var nodes = _magicIngredientViewNodes.Where(n => n.Id == magicIngredient.IngredientId);
                foreach (var node in nodes)
                {
                    // Shows the count at once when animation is off or the count equals the node's
                    // target. With target 5, count 5 gives Init(5); count 8 starts an animated
                    // count from the shown value to 8. Ingredients with no matching node are
                    // skipped.
                    if (magicIngredient.Count == node.View.Value || !isAnimate)
                    {
                        node.View.Init(magicIngredient.Count);
                    }
                    else
                    {
                        node.View.SetValue(magicIngredient.Count);
                    }
                }
            }
        }

        public void SetMoney(int count, bool isAnimate = true)
        {
            if (isAnimate)
            {
                _moneyView.SetValue(count);
            }
            else
            {
                _moneyView.Init(count);
            }
        }

        public void SetUnlockUpgradeButtonsState(bool unlockButtonState, bool upgradeButtonState)
        {
            // SetActive is called only when the state changes.
            if (_roomUnlockButton.gameObject.activeSelf != unlockButtonState)
                _roomUnlockButton.gameObject.SetActive(unlockButtonState);

            if (_roomUpgradeButton.gameObject.activeSelf != upgradeButtonState)
                _roomUpgradeButton.gameObject.SetActive(upgradeButtonState);
        }

        public void SetMagicInfo(Girls girl, MagicUiInfo magicUiInfo)
        {
            _magicImagesProgress.SetMagicInfos(girl, magicUiInfo);
        }

        public void SetStoryButtonsDay(int day)
        {
            // Day 1 hides the story button; other days only write the day number and do not
            // re-activate it.
            if (day == 1)
            {
                _storyButton.gameObject.SetActive(false);
            }
            else
            {
                _storyDay.text = day.ToString();
            }
        }

        public void SetPurchaseShown(bool show)
        {
            _cafeHudPurchaseView.SetShown(show);
        }

        public void SetFullVersionPrice(string price)
        {
            _cafeHudPurchaseView.SetFullVersionPrice(price);
        }

        public void SetMagicButtonActive(bool isActive)
        {
            _magicMenuButton.gameObject.SetActive(isActive);
        }

        public void SetWardrobeButtonActive(bool isActive)
        {
            _buttonWardrobe.gameObject.SetActive(isActive);
        }

        public void SetTimeProvider(ITimeProvider timeProvider)
        {
            _moneyView.SetTimeProvider(timeProvider);
            // Every ingredient counter gets the same provider as the money counter.
            _magicIngredientViewNodes.ForEach(n => n.View.SetTimeProvider(timeProvider));
        }

        public void ShowMoneyFx(bool show)
        {
            if (_moneyFxObj.activeSelf != show)
            {
                _moneyFxObj.SetActive(show);
            }
        }

        private void OnMagicMenuButtonClicked()
        {
            IsMagicMenuButtonClicked = true;
        }

        private void OnUnlockButtonClicked()
        {
			IsRoomUnlockButtonClicked = true;
        }

        private void OnUpgradeButtonCliked()
        {
            IsRoomUpgradeButtonClicked = true;
        }

		private void OnStoryButtonCliked()
		{
			IsStoryButtonClicked = true;
		}

		private void OnSettingsButtonClicked()
		{
			IsButtonSettingsClicked = true;
		}

		private void OnWardrobeButtonClicked()
		{
			IsButtonWardrobeClicked = true;
		}

		/// <summary>
		/// Child views are stepped manually, in the same order here and in LateUpdateViews.
		/// </summary>
		private void UpdateViews()
        {
            _moneyView.DoUpdate();
            _cafeHudPurchaseView.DoUpdate();
            _magicIngredientViewNodes.ForEach(n => n.View.DoUpdate());
        }
		
		private void LateUpdateViews()
        {
            _moneyView.DoLateUpdate();
            _cafeHudPurchaseView.DoLateUpdate();
            _magicIngredientViewNodes.ForEach(n => n.View.DoLateUpdate());
        }

        #endregion

    }
}
