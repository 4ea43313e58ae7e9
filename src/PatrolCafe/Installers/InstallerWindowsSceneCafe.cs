/*
 * Registers the cafe scene's window spawners and every cafe window with the container. Each window
 * pairs a controller with a model. Windows opened with a data object are registered through
 * BindInitableWindow, which takes that data type as a third type argument. The purchase model is
 * transient, and the fader window reuses the standard model instead of a model of its own.
 */
using Assets.Scripts.Ui;
using PatrolCafe.Ui;
using Zenject;

namespace PatrolCafe.Installers
{
	public class InstallerWindowsSceneCafe : Installer<InstallerWindowsSceneCafe>
	{
		public override void InstallBindings()
		{
			Container.Bind<WindowsSpawner>().AsSingle();
			// The fader windows have a spawner of their own, beside the general one bound above.
			Container.Bind<FaderWindowSpawner>().AsSingle();

			Container.BindWindow<CafeHudWindowController, CafeHudWindowModel>();
			// Transient, so every consumer gets a fresh purchase model and no state is shared
			// between them.
			Container.Bind<CafeHudPurchaseModel>().AsTransient();
			Container.BindWindow<TutorialFaderWindowController, TutorialFaderWindowModel>();

			Container.BindWindow<MagicWindowController, MagicWindowModel>();
			Container.BindWindow<StoryBookWindowController, StoryBookWindowModel>();

			Container.BindWindow<EnableRoomsUpgradeWindowController, EnableRoomsUpgradeWindowModel>();
			Container.BindWindow<ParentalWindowController, ParentalWindowModel>();
			Container.BindWindow<OfferWindowController, OfferWindowModel>();
			Container.BindWindow<SettingsWindowController, SettingsWindowModel>();
			Container.BindWindow<KitchenBackWindowController, KitchenBackWindowModel>();
			Container.BindWindow<CookedOrderWindowController, CookedOrderWindowModel>();
			Container.BindWindow<TechnicalStatisticsController, TechnicalStatisticsModel>();
			Container.BindWindow<StickersWindowController, StickersWindowModel>();

			// The fader has no dedicated model and runs on the general StandardWindowModel.
			Container.BindWindow<FaderWindowController, StandardWindowModel>();
			// From here on, each registration carries a data type, the payload the window
			// receives.
			Container.BindInitableWindow<AwardWindowController, AwardWindowModel, AwardWindowData>();
			Container.BindInitableWindow<LevelUpWindowController, LevelUpWindowModel, LevelUpWindowData>();
			Container.BindInitableWindow<UnlockUpgradeRoomWindowController, UnlockUpgradeRoomWindowModel, UnlockUpgradeRoomWindowData>();
			Container.BindInitableWindow<TakeOrderWindowController, TakeOrderWindowModel, TakeOrderWindowData>();
			Container.BindInitableWindow<ProgressOrderWindowController, ProgressOrderWindowModel, ProgressOrderWindowData>();
			// Fully qualified, because these order-time types live in the Ui.OrderTimeWindow
			// namespace, which this file does not import.
			Container.BindInitableWindow<Ui.OrderTimeWindow.OrderTimeWindowController, Ui.OrderTimeWindow.OrderTimeWindowModel, Ui.OrderTimeWindow.OrderTimeWindowData>();
			Container.BindInitableWindow<DialogWindowController, DialogWindowModel, DialogWindowData>();
			Container.BindInitableWindow<MagicItemRewardWindowController, MagicItemRewardWindowModel, MagicItemRewardWindowData>();
			Container.BindInitableWindow<GirlWindowController, GirlWindowModel, GirlWindowData>();
			Container.BindInitableWindow<GiftWindowController, GiftWindowModel, GiftWindowData>();
			Container.BindInitableWindow<WardrobeWindowController, WardrobeWindowModel, WardrobeWindowData>();
			// The data type is spelled DayComleteWindowData and must be written exactly so for the
			// binding to compile.
			Container.BindInitableWindow<DayCompleteWindowController, DayCompleteWindowModel, DayComleteWindowData>();
			Container.BindInitableWindow<CookedRecipeWindowController, CookedRecipeWindowModel, CookedRecipeWindowData>();
			Container.BindInitableWindow<NewGirlWindowController, NewGirlWindowModel, NewGirlWindowData>();
			Container.BindInitableWindow<NewRoomWindowController, NewRoomWindowModel, NewRoomWindowData>();
			Container.BindInitableWindow<CookedIngredientWindowController, CookedIngredientWindowModel, CookedIngredientWindowData>();
			Container.BindInitableWindow<CostumeInfoWindowController, CostumeInfoWindowModel, CostumeInfoWindowData>();
		}
	}
}
