/*
 * Builds one order row for a kitchen recipe: icon, name, a magic highlight and one spawned
 * ingredient view per ingredient container. Magic ingredients are moved into a separate container
 * that is only shown for magic rows.
 */
using System.Collections.Generic;
using PatrolCafe.Orders;
using UnityEngine;
using UnityEngine.UI;
using UnityUi.Localization;

namespace PatrolCafe.Ui
{
    public class OrderItemView : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private GameObject _magicEffect;
        [SerializeField] private Text _name; 
        [SerializeField] private IngredientOrderView _ingredientView;
        [SerializeField] private Transform _normalIngredients;
        [SerializeField] private Transform _magicIngredients;

        /// <summary>
        /// Read by TakeOrderWindowView to find how many rows come before the first magic one.
        /// </summary>
        public bool HasMagicIngredients { get; private set; }

        public void Init(IKitchenRecipe recipe, List<IngredientOrderContainer> ingredientsViews, bool isMagic)
        {
            _icon.sprite = recipe.Recipe.Icon;
            // Falls back to the recipe Id as text when no localization key is set, so such rows
            // still get a label.
            _name.text = string.IsNullOrEmpty(recipe.Recipe.LocalizationKey)
                ? recipe.Recipe.Id.ToString()
                : Localization.Get(recipe.Recipe.LocalizationKey);
            HasMagicIngredients = isMagic;
            _magicEffect.SetActive(isMagic);
            _magicIngredients.gameObject.SetActive(isMagic);

            for (var i = 0; i < ingredientsViews.Count; i++)
            {
                var element = ingredientsViews[i];
                // Each ingredient view is first created under the normal container; magic ones are
                // then reparented below.
                var newElement = Instantiate(_ingredientView, _normalIngredients);
                newElement.Init(element);

                if (element.IsMagic)
                {
                    newElement.transform.SetParent(_magicIngredients);
                }
            }
        }
    }
}
