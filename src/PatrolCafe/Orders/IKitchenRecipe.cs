/*
 * Model of one recipe being cooked: it exposes the not-cooked ingredients as a list, marks
 * ingredients cooked by id, and reports the next machine type, the main recipe's cooked progress
 * and cooked, magic and edible flags.
 */
using PatrolCafe.Config;
using DRARITEC.MVC;
using System.Collections.Generic;
using PatrolCafe.Kitchen;

namespace PatrolCafe.Orders
{
    public interface IKitchenRecipe : IModel
    {
        Recipe Recipe { get; }
        bool IsChanged { get; }
        bool IsCooked { get; }
        bool IsMagicRecipe { get; }
        bool CanBeEaten { get; }
        float MainRecipeCookedProgress { get; }

        List<IngredientAtKitchen> NotCookedIngredients { get; }
        IEnumerable<IngredientAtKitchen> MagicIngredients { get; }

        MachineTypes GetNextMachineType { get; }

        void SetIngredientCooked(IngredientId ingredientId);

        void SetCanBeEaten(bool canBeEaten);

        void Reset();
    }
}
