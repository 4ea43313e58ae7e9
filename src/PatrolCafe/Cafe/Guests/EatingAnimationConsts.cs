/*
 * Names the animator states for five eating and drinking animations, each with its matching
 * trigger. They are kept as string constants so that state checks and trigger calls use the same
 * spelling.
 */
namespace PatrolCafe.Cafe.Guests
{
    public class EatingAnimationConsts
    {
        public const string StateNameEatingSpoon = "Eat_spoon";
        public const string StateNameEatingDesert = "Eat_desert";
        public const string StateNameDrinkingCoffee = "Drink_coffee";
        public const string StateNameDrinkingMilkshake = "Drink_milkshake";
        public const string StateNameDrinkingJuice = "Drink_juice";

        public const string TriggerEatingSpoon = "EatSpoon";
        public const string TriggerEatingDesert = "EatDesert";
        public const string TriggerDrinkingCoffee = "DrinkCoffee";
        public const string TriggerDrinkingMilkshake = "DrinkMilkshake";
        public const string TriggerDrinkingJuice = "DrinkJuice";
    }
}
