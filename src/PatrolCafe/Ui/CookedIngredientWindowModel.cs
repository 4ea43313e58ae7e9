/*
 * Looks the ingredient up once when built and exposes its cooked icon and localization key for the
 * view. The accept button position is written later by the controller. The window can be closed
 * with the back action.
 */
#region Usings

using PatrolCafe.Config;
using UnityEngine;

#endregion

namespace PatrolCafe.Ui
{
    public class CookedIngredientWindowModel : BaseInitableWindowModel<CookedIngredientWindowData>
    {
        #region Constructors

        public CookedIngredientWindowModel(CookedIngredientWindowData windowData, ConfigIngredients configIngredients) : base(windowData)
        {
            // Config is read only here, so later config changes do not reach an open window.
            Ingredient ingredient = configIngredients.GetIngredientById(windowData.IngredientId);
            IngredientSprite = ingredient.IconCooked;
            IngredientLocName = ingredient.LocalizationKey;
        }

        #endregion

        #region Properties

        public Vector3 PositionAcceptButton { get; set; }

        public Sprite IngredientSprite { get; set; }

        public string IngredientLocName { get; set; }

        public override bool CanBeClosedWithBack { get { return true; } }

        public override bool IsClosingWithBackBlocked { get { return false; } }

        #endregion

    }
}
