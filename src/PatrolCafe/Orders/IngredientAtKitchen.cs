/*
 * One ingredient slot in a kitchen recipe: the config ingredient, a count that defaults to 1, and
 * a cooked flag that SetIsCooked sets and Reset clears.
 */
using PatrolCafe.Config;

namespace PatrolCafe.Orders
{
    public class IngredientAtKitchen
    {
        public readonly Ingredient Ingredient;
        public readonly int Count;

        public IngredientAtKitchen(Ingredient ingFromConfig, int count = 1)
        {
            Ingredient = ingFromConfig;
            Count = count;
        }

        public bool IsCooked { get; private set; }

        public void SetIsCooked()
        {
            IsCooked = true;
        }

        public void Reset()
        {
            IsCooked = false;
        }
    }
}
