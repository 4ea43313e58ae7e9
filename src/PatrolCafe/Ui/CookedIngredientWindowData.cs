/*
 * Carries the id of the cooked ingredient. The window model uses it to look up the ingredient in
 * ConfigIngredients; the id is set once in the constructor.
 */
#region Usings

using PatrolCafe.Config;

#endregion

namespace PatrolCafe.Ui
{
	public class CookedIngredientWindowData : BaseWindowData
	{
        #region Constructors

        public CookedIngredientWindowData(IngredientId ingredientId)
        {
            IngredientId = ingredientId;
        }

        #endregion

        #region Properties

        public IngredientId IngredientId { get; private set; }

        #endregion

    }
}
