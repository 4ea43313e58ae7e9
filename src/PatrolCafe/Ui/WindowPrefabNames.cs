/*
 * Identifies window prefabs by name. Entries without an explicit value take consecutive numbers,
 * from None as 0 through CostumeInfoWindow as 36.
 */
namespace PatrolCafe.Ui {
  public enum WindowPrefabNames {
    None,

    MessageWindow,
    OrderProgressWindow,
    TakeOrderWindow,
    OrderTimeWindow,
    AwardWindow,
    CafeHud,
    DialogWindow,
    IngredientCookedWindow,
    SelectIngredientWindow,
    TutorialFader,
    LevelUpWindow,
    MagicWindow,
    MagicItemReward,
    UnlockUpgradeWindow,
    UpgradesEnableWindow,
    DayCompleteWindow,
    GirlWindow,
    GiftWindow,
    WardrobeWindow,
    ParentControlWindow,
    ParentControlWindowSmall,
    SystemFader,
    OfferFullVersionWindow,
    StoryBookWindow,
    SettingsWindow,
    KitchenBackWindow,
    OrderCookedWindow,
    LoadingScreen,
	TechnicalStatisticsWindow,
    SplashDish,
    SplashGirlReady,
	StickersWindow,
	SplashRoomReady,
	BlackFaderWindow,
    KitchenMagicWindow,
    CostumeInfoWindow,
	
    /// <summary>
    /// Fixed at 100, apart from the implicit sequence above, which ends at 36. Adding or reordering
    /// entries before it leaves this value unchanged but shifts the numbers that follow.
    /// </summary>
    DebugWindow = 100,
  }
}
