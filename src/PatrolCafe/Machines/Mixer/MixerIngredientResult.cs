/*
 * Immutable value that pairs an ingredient id with a left-side flag; both are set by the
 * constructor and are read-only afterwards.
 */
using PatrolCafe.Config;

namespace PatrolCafe.Machines.Mixer
{
    public struct MixerIngredientResult
    {
        private readonly IngredientId _ingredientId;
        private readonly bool _isLeft;

        public MixerIngredientResult(IngredientId ingredientId, bool isLeft)
        {
            _ingredientId = ingredientId;
            _isLeft = isLeft;
        }

        public IngredientId Id => _ingredientId;
        public bool IsLeft => _isLeft;
    }
}
