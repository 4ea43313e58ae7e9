/*
 * Ingredient identifiers with explicit values, so reordering the members keeps their numbers. None
 * is 0, and the other values run from 1 to 31 with no member at 2. Casting 2 to IngredientId
 * therefore yields an unnamed value, and Enum.IsDefined returns false for it.
 */
namespace PatrolCafe.Config
{
    public enum IngredientId
        {
            None = 0,
            Cake = 1,
            Cherry = 3,
            Strawberry = 4,
            Pancakes = 5,
            Waffles = 6,
            Honey = 7,
            Cream = 8,
            Chocolate = 9,
            Caramel = 10,
            Tea = 11,
            GreenTea = 12,
            Coffee = 13,
            Juice = 14,
            Vanilla = 15,
            Cinnamon = 16,
            Marshmallows = 17,
            Mint = 18,
            Bagel = 19,
            Raspberry = 20,
            Raspberrys = 21,
            Nut = 22,
            Lemon = 23,
            Yogurt = 24,
            Icecream = 25,
            Ice = 26,
            Milk = 27,
            PhilosophiersStone = 28,
            Mandrake = 29,
            FenixFeather = 30,
            GorynychTear = 31
    }
}
