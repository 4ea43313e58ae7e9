/*
 * Table cleaning methods, with None at 0, and the kinds of cleaning reward.
 */
namespace PatrolCafe.Cafe.Tables
{
    public enum TableCleanTypes
    {
        None,
        Magic,
        Manual
    }
    
    public enum TableCleanRewardTypes
    {
        Coins,
        MagicIngredient
    }
}
