/*
 * Maps each window controller type to the prefab enum value its view is built from, so a window
 * can be spawned from the controller type alone. Lookup matches the exact type: a subclass of a
 * listed controller, or any unlisted type, is not found.
 */
using Assets.Scripts.Ui;
using PatrolCafe.TestMachines;
using System;
using System.Collections.Generic;

namespace PatrolCafe.Ui
{
    /// <summary>
    /// The table lives in a private static field that nothing in the class changes after
    /// initialization.
    /// </summary>
    public static class WindowNamesProvider
    {
        /// <summary>
        /// A key listed twice would make the collection initializer throw ArgumentException during
        /// type initialization, which surfaces as TypeInitializationException on first use.
        /// </summary>
        private static readonly Dictionary<Type, WindowPrefabNames> _prefabNames = new Dictionary<Type, WindowPrefabNames>()
        {
            { typeof(MessageWindowController), WindowPrefabNames.MessageWindow },
            { typeof(CafeHudWindowController), WindowPrefabNames.CafeHud },
            { typeof(AwardWindowController), WindowPrefabNames.AwardWindow },
            { typeof(TutorialFaderWindowController), WindowPrefabNames.TutorialFader },
            { typeof(TakeOrderWindowController), WindowPrefabNames.TakeOrderWindow },
            { typeof(ProgressOrderWindowController), WindowPrefabNames.OrderProgressWindow },
            { typeof(LevelUpWindowController), WindowPrefabNames.LevelUpWindow },
            { typeof(CookedIngredientWindowController), WindowPrefabNames.IngredientCookedWindow },
            { typeof(MagicWindowController), WindowPrefabNames.MagicWindow },
            { typeof(SelectIngredientWindowController), WindowPrefabNames.SelectIngredientWindow },
            { typeof(DialogWindowController), WindowPrefabNames.DialogWindow },
            { typeof(OrderTimeWindow.OrderTimeWindowController), WindowPrefabNames.OrderTimeWindow },
            { typeof(MagicItemRewardWindowController), WindowPrefabNames.MagicItemReward },

            { typeof(UnlockUpgradeRoomWindowController), WindowPrefabNames.UnlockUpgradeWindow },
            { typeof(EnableRoomsUpgradeWindowController), WindowPrefabNames.UpgradesEnableWindow },
            { typeof(StoryBookWindowController), WindowPrefabNames.StoryBookWindow },
            { typeof(DayCompleteWindowController), WindowPrefabNames.DayCompleteWindow },
            { typeof(GirlWindowController), WindowPrefabNames.GirlWindow },
            { typeof(GiftWindowController), WindowPrefabNames.GiftWindow },
            { typeof(WardrobeWindowController), WindowPrefabNames.WardrobeWindow },
            { typeof(OfferWindowController), WindowPrefabNames.OfferFullVersionWindow },
            { typeof(ParentalWindowController), WindowPrefabNames.ParentControlWindow },
            { typeof(SettingsWindowController), WindowPrefabNames.SettingsWindow },
            { typeof(KitchenBackWindowController), WindowPrefabNames.KitchenBackWindow },
            { typeof(CookedOrderWindowController), WindowPrefabNames.OrderCookedWindow },
            { typeof(Assets.Scripts.Ui.LoadingWindowController), WindowPrefabNames.LoadingScreen },
            { typeof(TechnicalStatisticsController), WindowPrefabNames.TechnicalStatisticsWindow },
            { typeof(CookedRecipeWindowController), WindowPrefabNames.SplashDish },
            { typeof(Assets.Scripts.Ui.StickersWindowController), WindowPrefabNames.StickersWindow },
            { typeof(NewGirlWindowController), WindowPrefabNames.SplashGirlReady},
            { typeof(NewRoomWindowController), WindowPrefabNames.SplashRoomReady},
            { typeof(CostumeInfoWindowController), WindowPrefabNames.CostumeInfoWindow},
        };

        /// <summary>
        /// Resolves by the generic argument, not by the runtime type of any instance. An unlisted
        /// type throws KeyNotFoundException, so a controller spawned without an explicit prefab
        /// name needs an entry here.
        /// </summary>
        public static WindowPrefabNames GetStandardPrefabName<TWindowController>()
            where TWindowController : IWindowController
        {
            return _prefabNames[typeof(TWindowController)];
        }
    }
}
