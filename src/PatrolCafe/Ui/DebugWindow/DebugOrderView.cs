/*
 * Debug panel that builds one recipe dropdown row per option list, shows the current order's
 * recipes in those rows, and reports the user's selections and remake-order clicks.
 * SetPossibleRecipes must run first, because it creates the row views that SetCurrentRecipes and
 * SelectedRecipes read.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.MVC;
using UnityEngine;
using UnityEngine.UI;

namespace PatrolCafe.Ui.DebugWindow
{
    public class DebugOrderView : BaseViewMonoBehaviour
    {
        [SerializeField] private RectTransform _root;
        [SerializeField] private DebugRecipeSelectView _prefabRecipeSelectView;
        [SerializeField] private Button _buttonRemakeOrder;
        private string[][] _possibleOptions;
        private DebugRecipeSelectView[] _recipeSelectViews;

        /// <summary>
        /// The button listener sets it and DoUpdate clears it, so it reads true only between a
        /// click and the next DoUpdate.
        /// </summary>
        public bool IsButtonRemakeOrderClicked { get; private set; }

        /// <summary>
        /// Lazily yields each row's current dropdown choice in row order. A row whose dropdown has
        /// no options yields null.
        /// </summary>
        public IEnumerable<string> SelectedRecipes => _recipeSelectViews.Select(rsv => rsv.SelectedOption);

        private void Awake()
        {
            _buttonRemakeOrder.onClick.AddListener(() => IsButtonRemakeOrderClicked = true);
        }

        public override void DoUpdate()
        {
            base.DoUpdate();

            IsButtonRemakeOrderClicked = false;
        }

        public void SetPossibleRecipes(string[][] possibleOptions)
        {
            _possibleOptions = possibleOptions;
            InitRecipeSelectViews();
        }

        public void SetCurrentRecipes(string[] recipeNames)
        {
            for (var i = 0; i < _recipeSelectViews.Length; i++)
            {
                // Rows beyond the supplied names get null text, and so does every row when the
                // array is null. For example, three rows with two names leave the third row null.
                var isValid = recipeNames != null && i < recipeNames.Length;

                _recipeSelectViews[i].SetTextRecipe(isValid
                    ? recipeNames[i]
                    : null);
            }
        }

        private void InitRecipeSelectViews()
        {
            // Creates one row view per option array, and _possibleOptions[i] feeds row i, so row
            // indices match those used by SetCurrentRecipes.
            _recipeSelectViews = new DebugRecipeSelectView[_possibleOptions.Length];

            for (var i = 0; i < _possibleOptions.Length; i++)
            {
                var recipeSelectView =
                    Instantiate(_prefabRecipeSelectView,
                        _root);
                recipeSelectView.SetOptions(_possibleOptions[i]);

                _recipeSelectViews[i] = recipeSelectView;
            }
        }
    }
}
