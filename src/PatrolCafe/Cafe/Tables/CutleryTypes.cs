/*
 * Cutlery kinds; Fork is 0 because no values are explicit.
 */
namespace PatrolCafe.Cafe.Tables
{
    public enum CutleryTypes
    {
        Fork,
        Spoon,
        DesertPlate
    }
}
