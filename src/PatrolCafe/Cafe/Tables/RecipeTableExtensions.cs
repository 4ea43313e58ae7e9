/*
 * Maps a recipe's eating animation type to the table placement slot its dish takes, so several
 * utensil styles can share one slot.
 */
using System;

namespace PatrolCafe.Cafe.Tables
{
    public static class RecipeTableExtensions
    {
        public static TablePlacementTypes ToTablePlacementType(this EatingAnimationTypes recipeType)
        {
            // Fork, Spoon and Desert all map to MainDish, and each drink kind keeps its own slot.
            // Any value outside the listed cases throws ArgumentOutOfRangeException instead of
            // falling back to a default slot.
            switch (recipeType)
            {
                case EatingAnimationTypes.None:
                    return TablePlacementTypes.None;
                case EatingAnimationTypes.Fork:
                case EatingAnimationTypes.Spoon:
                case EatingAnimationTypes.Desert:
                    return TablePlacementTypes.MainDish;
                case EatingAnimationTypes.DrinkMilkshake:
                    return TablePlacementTypes.DrinkMilkshake;
                case EatingAnimationTypes.DrinkJuice:
                    return TablePlacementTypes.DrinkJuice;
                case EatingAnimationTypes.DrinkCoffee:
                    return TablePlacementTypes.DrinkCoffee;
                default:
                    throw new ArgumentOutOfRangeException(nameof(recipeType), recipeType, null);
            }
        }
    }
}
