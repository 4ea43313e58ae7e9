/*
 * Looks the recipe up once when built and gives the view a localized name and icon, with fallbacks
 * when no recipe is found. The accept button position is written by the controller. The window can
 * be closed with the back action.
 */
#region Usings

using PatrolCafe.Config;
using UnityEngine;
using UnityUi.Localization;

#endregion

namespace PatrolCafe.Ui
{
    public class CookedRecipeWindowModel : BaseInitableWindowModel<CookedRecipeWindowData>
    {
        #region Constants

        /// <summary>
        /// Text shown when the recipe lookup gave null.
        /// </summary>
        private const string NullRecipeName = "Либо тестовые машины, либо это ошибка.";

        #endregion

        #region Fields

        private readonly Recipe _recipe;

        #endregion

        #region Constructors

        public CookedRecipeWindowModel(CookedRecipeWindowData windowData, ConfigRecipes configRecipes) 
            : base(windowData)
        {
            _recipe = configRecipes.GetRecipeById(windowData.RecipeId);
        }

        #endregion

        #region Properties Unity

        public override bool CanBeClosedWithBack { get { return true; } }

        public override bool IsClosingWithBackBlocked { get { return false; } }

        #endregion

        #region Properties

        public Vector3 PositionAcceptButton { get; set; }

        /// <summary>
        /// Localization.Get runs on every read; a null recipe yields NullRecipeName.
        /// </summary>
        public string RecipeName { get { return _recipe != null? Localization.Get(_recipe.LocalizationKey) : NullRecipeName; } }

        /// <summary>
        /// Null when the recipe was not found; the view then assigns null to its images.
        /// </summary>
        public Sprite RecipeSprite { get { return _recipe != null? _recipe.Icon : null; } }

        #endregion

    }
}
