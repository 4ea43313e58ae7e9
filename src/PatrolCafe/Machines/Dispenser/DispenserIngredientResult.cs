/*
 * Immutable record of one ingredient caught by the catcher and whether its id matched the target
 * ingredient; DispenserIngredientsModel builds one per catch each frame.
 */
using PatrolCafe.Config;

namespace PatrolCafe.Machines.Dispenser
{
    public struct DispenserIngredientResult
    {
        private readonly IngredientId _ingredientId;
        private readonly bool _isCorrect;

        public DispenserIngredientResult(IngredientId ingredientId, bool isCorrect)
        {
            _ingredientId = ingredientId;
            _isCorrect = isCorrect;
        }

        public IngredientId Id => _ingredientId;
        public bool IsCorrect => _isCorrect;
    }
}
