/*
 * Slots on a table where dishes or drinks are placed. None means no slot.
 */
namespace PatrolCafe.Cafe.Tables
{
    public enum TablePlacementTypes
    {
        None,
        MainDish,
        SecondDish,
        DrinkMilkshake,
        DrinkJuice,
        DrinkCoffee
    }
}
