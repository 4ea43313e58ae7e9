/*
 * Kinds of dynamic tutorial; None is 0, the default for an unset value.
 */
namespace PatrolCafe.DynamicTutorial
{
    public enum DynamicTutorials : int
    {
        None,
        IngredientsLack
    }
}
