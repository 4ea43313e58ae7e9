/*
 * Shows an order's recipe rows with take, decline and purchase buttons, and records button clicks
 * as flags that stay set until the next DoUpdate. It computes world-space centers of the take and
 * decline buttons and of the first magic recipe row. Either the purchase button or the take-order
 * button is visible, depending on whether the full version must be bought.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Orders;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using UnityUi.Localization;

namespace PatrolCafe.Ui
{
    public class TakeOrderWindowView : BaseWindowView
    {
        [SerializeField] private Button _takeOrderButton;
        [SerializeField] private Button _declineOrderButton;
        [SerializeField] private Button _buttonPurchase;
        [SerializeField] private OrderItemView _orderPositionPrfb;
        [SerializeField] private UiTextCodeLocalizer _fullVersionText;
        /// <summary>
        /// FormerlySerializedAs keeps the reference that scenes and prefabs saved under the old
        /// field name.
        /// </summary>
        [FormerlySerializedAs("_RootRecipesField")] [SerializeField] private Transform _rootRecipesField;

        public bool IsButtonTakeOrderClicked { get; private set; }
        public bool IsButtonDeclineOrderClicked { get; private set; }
        /// <summary>
        /// Desired visibility of the decline button, applied to its GameObject in DoUpdate.
        /// </summary>
        public bool IsDeclineOrderButtonActive { get; set; }
        public bool IsButtonPurchaseClicked { get; private set; }

        public Vector3 TakeOrderButtonPosition
        {
            get
            {
                // Averages the four world corners of the button's rect to get its center; corners
                // (0,0), (2,0), (2,1), (0,1) give (1, 0.5).
                var corners = new Vector3[4];
                var buttonRectTransform = _takeOrderButton.GetComponent<RectTransform>();

                buttonRectTransform.GetWorldCorners(corners);
                
                Vector3 center = Vector3.zero;
                foreach (Vector3 v in corners)
                {
                    center += v;
                }

                center /= 4;

                return center;
            }
        }

        public Vector3 RejectOrderButtonPosition
        {
            get
            {
                // Same corner averaging as TakeOrderButtonPosition, for the decline button.
                var corners = new Vector3[4];
                var buttonRectTransform = _declineOrderButton.GetComponent<RectTransform>();

                buttonRectTransform.GetWorldCorners(corners);
                
                Vector3 center = Vector3.zero;
                foreach (Vector3 v in corners)
                {
                    center += v;
                }

                center /= 4;

                return center;
            }
        }
        
        public Vector3 MagicRecipeCenterPosition
        {
            get
            {
                var corners = new Vector3[4];
                var recipes = _rootRecipesField.GetComponentsInChildren<OrderItemView>();
                // Counts the rows before the first row with magic ingredients; rows after it are
                // not counted.
                var upperNonMagicRecipesCount = recipes.TakeWhile(r => r.HasMagicIngredients == false).Count();
                // Every row is taken to have the height of the first row, so at least one row must
                // exist and the offset lands on the magic row only when all rows share that
                // height.
                var normalReceipeRect = recipes[0].GetComponent<RectTransform>();
                var recipesLayoutGroup =_rootRecipesField.GetComponent<VerticalLayoutGroup>();

                normalReceipeRect.GetWorldCorners(corners);
                
                Vector3 center = Vector3.zero;

                foreach (Vector3 v in corners)
                {
                    center += v;
                }

                // Example: two non-magic rows of height 100 with spacing 10 shift the center down
                // by 220 in the recipes field's local units.
                center = center / 4 + _rootRecipesField.TransformVector(Vector3.down * ((recipesLayoutGroup.spacing * upperNonMagicRecipesCount) + (normalReceipeRect.rect.height * upperNonMagicRecipesCount)));

                return center;
            }
        }

        protected override void Awake()
        {
            base.Awake();

            _takeOrderButton.onClick.AddListener(SetTakeOrderButtonClicked);
            _declineOrderButton.onClick.AddListener(SetDeclineOrderButtonClicked);
            _buttonPurchase.onClick.AddListener(() => IsButtonPurchaseClicked = true);

            // Starts from the decline button's active state in the scene so DoUpdate does not
            // toggle it on the first update.
            IsDeclineOrderButtonActive = _declineOrderButton.gameObject.activeSelf;
        }

        public override void DoUpdate()
        {
            base.DoUpdate();

            // Clearing here means a click set by a listener stays readable until the next
            // DoUpdate.
            IsButtonPurchaseClicked = false;
            IsButtonTakeOrderClicked = false;
            IsButtonDeclineOrderClicked = false;

            if(IsDeclineOrderButtonActive != _declineOrderButton.gameObject.activeSelf)
                _declineOrderButton.gameObject.SetActive(IsDeclineOrderButtonActive);
        }

        public void InitRecipeView(IKitchenRecipe recipe, List<IngredientOrderContainer> ingredientsViews, bool isMagic)
        {
            // Rows are appended under the recipes field in call order, the order
            // GetComponentsInChildren returns when MagicRecipeCenterPosition counts rows.
            var newElement = Instantiate(_orderPositionPrfb, _rootRecipesField);

            newElement.Init(recipe, ingredientsViews, isMagic);
        }

        public void SetButtonTakeOrderInteractable(bool interactable)
        {
            _takeOrderButton.interactable = interactable;
        }

        public void SetAllExeptTakeOrderInteractible(bool interactible)
        {
            // The Unity null check skips close buttons that are null or destroyed.
            foreach (var button in CloseButtons)
                if (button) button.interactable = interactible;
        }

        public void SetNeedToPurchaseFullVersion(bool needToPurchase)
        {
            // The purchase and take-order buttons are shown as alternatives, never together.
            _buttonPurchase.gameObject.SetActive(needToPurchase);
            _takeOrderButton.gameObject.SetActive(!needToPurchase);
        }

        public void SetFullVersionPrice(string price)
        {
            _fullVersionText.Localize(price);
        }

        private void SetTakeOrderButtonClicked() => IsButtonTakeOrderClicked = true;
        private void SetDeclineOrderButtonClicked() => IsButtonDeclineOrderClicked = true;
    }
}
