/*
 * Shows a cooked ingredient's localized name and sprite, and exposes the accept button's world
 * position for the model.
 */
#region Usings

using UnityEngine;
using UnityEngine.UI;
using UnityUi.Localization;

#endregion

namespace PatrolCafe.Ui
{
    public class CookedIngredientWindowView : BaseWindowView
    {
        #region Fields

        [SerializeField]
        private Text _ingredientName;
        [SerializeField]
        private Image _ingredientImage;
        [SerializeField]
        private Transform _acceptButton;

        #endregion

        #region Properties

        public Vector3 PositionAcceptButton { get { return _acceptButton.position; } }

        #endregion

        #region Methods

        public void SetIngredientSprite(Sprite ingredientSprite)
        {
            // A missing sprite is logged as an error and the image keeps its current sprite.
            if (ingredientSprite == null)
            {
                Debug.LogError("Для этого ингредиента не выставлен спрайт готового ингредиента");
                return;
            }

            _ingredientImage.sprite = ingredientSprite;
        }

        public void SetIngredientName(string ingredientLocName)
        {
            // An empty key shows a fixed placeholder text instead of being looked up in
            // Localization.
            var name = ingredientLocName == string.Empty? "Не установлена локаль" : Localization.Get(ingredientLocName);

            _ingredientName.text = name;
        }

        #endregion

    }
}
