/*
 * Carries the recipe id that the cooked-recipe window model looks up in ConfigRecipes; set once in
 * the constructor.
 */
#region Usings

using PatrolCafe.Config;

#endregion

namespace PatrolCafe.Ui
{
	public class CookedRecipeWindowData : BaseWindowData
	{
        #region Constructors

        public CookedRecipeWindowData(RecipeId recipeId)
        {
            RecipeId = recipeId;
        }

        #endregion

        #region Properties

        public RecipeId RecipeId { get; private set; }

        #endregion

    }
}
