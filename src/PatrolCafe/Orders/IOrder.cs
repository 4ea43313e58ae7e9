/*
 * Order model combining its recipes, as an array and as a list, with cooking progress: a state,
 * current and maximum cooking duration, pause control, the level award, and calls to start
 * cooking, give the order to a guest and reset.
 */
using DRARITEC.MVC;
using System.Collections.Generic;

namespace PatrolCafe.Orders
{
    public interface IOrder : IModel, IOrderRecipesProvider
    {
        OrderProgressState State { get; }
        List<IKitchenRecipe> KitchenRecipes { get; }
        bool IsChanged { get; }
        bool HasMagicRecipe { get; }
        
        bool IsCharacterOrder { get; set; }

        float DurationCookingMax { get; }
        float DurationCooking { get; }

        Config.CookingLevelAward LevelAward { get; }
        int LevelAwardNum { get; }

        void SetPaused(bool isPaused);

        void StartCooking();

        void GiveToGuest();

        void Reset();
    }
}
