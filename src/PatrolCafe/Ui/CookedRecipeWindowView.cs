/*
 * Shows a cooked recipe's name and icon, and exposes the accept button's world position for the
 * model.
 */
#region Usings

using UnityEngine;
using UnityEngine.UI;

#endregion

namespace PatrolCafe.Ui
{
    public class CookedRecipeWindowView : BaseWindowView
    {
        #region Fields
		
        [SerializeField]
        private Text _textRecipeName;
        [SerializeField]
        private Image[] _imagesRecipe;
        [SerializeField]
        private Transform _acceptButton;
		
        #endregion

        #region Properties

        public Vector3 PositionAcceptButton { get { return _acceptButton.position; } }

        #endregion

        #region Methods

        public void SetRecipeName(string recipeName)
        {
            _textRecipeName.text = recipeName;
        }

        public void SetRecipeSprite(Sprite recipeSprite)
        {
            // Every image gets the same sprite, including a null one.
            foreach (var image in _imagesRecipe)
            {
                image.sprite = recipeSprite;
            }
        }

        #endregion

    }
}
