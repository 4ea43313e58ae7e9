/*
 * A requirement row that also stores the ingredient id it shows, so the unlock window can look
 * rows up by ingredient.
 */
using PatrolCafe.Config;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class MagicIngredientsRequirementsView : RequirementsObjectsView
    {
        [SerializeField]
        private IngredientId _ingredientId;

        public IngredientId IngredientId => _ingredientId;
    }
}
