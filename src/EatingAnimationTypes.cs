/// <summary>
/// DrinkMilkshake is set to 4, so value 3 is unused and the members after it take 5 to 7.
/// </summary>
public enum EatingAnimationTypes
{
    None,
    Fork,
    Spoon,
    DrinkMilkshake = 4,
    DrinkJuice,
    DrinkCoffee,
    Desert,
}
