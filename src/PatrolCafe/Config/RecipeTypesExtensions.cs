/*
 * Maps each eating animation type to an animation state name and to the trigger name used to play
 * it. Both switches cover the same cases, so a new enum value must be added to both. An unlisted
 * value throws ArgumentOutOfRangeException instead of falling back to a default.
 */
using System;

namespace PatrolCafe.Config
{
    public static class RecipeTypesExtensions
    {
        public static string ToEatingAnimationStateName(this EatingAnimationTypes recipeType)
        {
            switch (recipeType)
            {
                // None means there is no eating animation, so callers get null rather than an
                // exception.
                case EatingAnimationTypes.None:
                    return null;
                // Fork and Spoon share the spoon state.
                case EatingAnimationTypes.Fork:
                case EatingAnimationTypes.Spoon:
                    return "Eat_spoon";
                case EatingAnimationTypes.DrinkMilkshake:
                    return "Drink_milkshake";
                case EatingAnimationTypes.DrinkJuice:
                    return "Drink_juice";
                case EatingAnimationTypes.DrinkCoffee:
                    return "Drink_coffee";
                case EatingAnimationTypes.Desert:
                    return "Eat_desert";
                default:
                    throw new ArgumentOutOfRangeException("recipeType", recipeType, null);
            }
        }

        public static string ToEatingAnimationTrigger(this EatingAnimationTypes recipeType)
        {
            switch (recipeType)
            {
                // None yields null here too, matching the state mapping above.
                case EatingAnimationTypes.None:
                    return null;
                // Fork shares the spoon trigger, in step with the state mapping.
                case EatingAnimationTypes.Fork:
                case EatingAnimationTypes.Spoon:
                    return "EatSpoon";
                case EatingAnimationTypes.DrinkMilkshake:
                    return "DrinkMilkshake";
                case EatingAnimationTypes.DrinkJuice:
                    return "DrinkJuice";
                case EatingAnimationTypes.DrinkCoffee:
                    return "DrinkCoffee";
                case EatingAnimationTypes.Desert:
                    return "EatDesert";
                default:
                    throw new ArgumentOutOfRangeException("recipeType", recipeType, null);
            }
        }
    }
}
