/*
 * Pair of ingredient display containers and a magic flag, set only by the constructor, describing
 * one recipe row.
 */
using System.Collections.Generic;
using PatrolCafe.Orders;

namespace PatrolCafe.Ui
{
    public struct RecipeOrderContainer
    {
        public List<IngredientOrderContainer> Ingredients { get; private set; }
        public bool IsMagic { get; private set; }

        public RecipeOrderContainer(List<IngredientOrderContainer> ingredients, bool isMagic)
        {
            Ingredients = ingredients;
            IsMagic = isMagic;
        }
    }
}
