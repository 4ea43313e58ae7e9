/*
 * Placement slot kinds on a table; None is 0, so a default value means no placement.
 */
namespace PatrolCafe.Cafe.Tables
{
    public enum TablePlacementTypes
    {
        None,
        Cutlery,
        DesertPlate,
        Desert,
        MainDish,
        SecondDish,
        DrinkMilkshake,
        DrinkJuice,
        DrinkCoffee
    }
}
