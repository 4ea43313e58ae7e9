/*
 * Recipe categories; None is 0, the default value.
 */
namespace PatrolCafe.Config
{
    public enum RecipeTypes
    {
        None,
        Main,
        Drink,
        Dessert,
    }
}
