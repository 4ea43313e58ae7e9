/*
 * Wires the kitchen scene. First it binds the kitchen model and controller, gravity, the kitchen
 * girls and their factories. Then it binds each machine's controller, models, spawners and
 * ingredient factories, grouped by machine. Last come the statistics event handlers. All seven
 * machine controllers are bound to the same IMachineController contract, so a consumer can take
 * them together as a list. Several models are each paired with their own IOldController through
 * WhenInjectedInto conditions.
 */
using DRARITEC.MVC;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Config;
using PatrolCafe.Environment;
using PatrolCafe.Gravity;
using PatrolCafe.Input;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines;
using PatrolCafe.Machines.Bake;
using PatrolCafe.Machines.Drinks;
using PatrolCafe.Machines.Dispenser;
using PatrolCafe.Machines.FruitCutter;
using PatrolCafe.Machines.Freezer;
using PatrolCafe.Machines.Magic;
using PatrolCafe.Machines.Mixer;
using PatrolCafe.Orders;
using PatrolCafe.Statistics;
using PatrolCafe.Wardrobe;
using Zenject;

namespace PatrolCafe.Installers
{
  public class InstallerKitchen : Installer<InstallerKitchen>
  {
    public override void InstallBindings()
    {
      // One KitchenModel instance serves all three interfaces, since the multi-contract bind
      // shares one AsSingle instance.
      Container.Bind<IKitchenModel, IEnvironmentModel, IBackAndroidHandler>().To<KitchenModel>().AsSingle();
      Container.Bind<IKitchenController>().To<KitchenController>().AsSingle();
      Container.Bind<MachinesContainer>().AsSingle();
      // Transient: each consumer gets its own award provider.
      Container.Bind<ICookingLevelAwardProvider>().To<CookingLevelAwardProvider>().AsTransient();
      Container.Bind<GravitySetter>().AsSingle();
      Container.Bind<IKitchenGirlsModel>().To<KitchenGirlsModel>().AsSingle();
      Container.Bind<IWardrobeModel>().To<KitchenGirlsModel>().AsSingle();
      Container.Bind<KitchenGirlsController>().AsSingle();
      Container.Bind<KitchenGirlsSpawner>().AsSingle();
      // Builds a KitchenGirlModel from a MachineTypes argument.
      Container.BindFactory<MachineTypes, KitchenGirlModel, KitchenGirlModelFactory>();
      // Takes the girl's model and view, in that order, and returns its controller.
      Container.BindFactory<IKitchenGirlModel, IKitchenGirlView, KitchenGirlController, KitchenGirlControllerFactory>();
      // View creation is delegated to KitchenGirlViewFactoryFromPrefabs, which receives the
      // MachineTypes argument.
      Container.BindFactory<MachineTypes, KitchenGirlView, KitchenGirlViewFactory>().FromFactory<KitchenGirlViewFactoryFromPrefabs>();

      // Mixer
      Container.Bind<IMachineController>().To<MixerController>().AsSingle();
      Container.Bind<MixerModel>().AsSingle();
      Container.Bind<MixerIngredientsModel>().AsSingle();
      Container.Bind<MixerIngredientSpawner>().AsSingle();
      // Takes an ingredient id and its controller and returns the MixerIngredient; views and
      // controllers come from the two factories below.
      Container.BindFactory<IngredientId, MixerIngredientController, MixerIngredient, MixerIngredientFactory>();
      Container.BindFactory<MixerIngredientView, MixerIngredientController, MixerIngredientControllerFactory>();
      // Mixer ingredient views are produced by a custom prefab-based factory that is given the
      // IngredientId.
      Container.BindFactory<IngredientId, MixerIngredientView, MixerIngredientViewFactory>()
        .FromFactory<MixerIngredientViewFactoryFromPrefabs>();
      Container.Bind<MixerDividerModel>().AsSingle();
      // The condition makes MixerDividerController the IOldController only for MixerDividerModel.
      // Without it, the many IOldController bindings in this installer would clash. With no scope
      // given, a new controller is made per injection.
      Container.Bind<IOldController>().To<MixerDividerController>().WhenInjectedInto<MixerDividerModel>();
      Container.Bind<MixerInputModel>().AsSingle();
      // Same pattern: MixerInputModel alone receives MixerInputController.
      Container.Bind<IOldController>().To<MixerInputController>().WhenInjectedInto<MixerInputModel>();

      // Bakery
      Container.Bind<IMachineController>().To<BakeryController>().AsSingle();
      Container.Bind<BakeryModel>().AsSingle();

      // Freezer
      Container.Bind<IMachineController>().To<FreezerController>().AsSingle();
      Container.Bind<FreezerModel>().AsSingle();
      Container.Bind<FreezerTrailModel>().AsSingle();
      Container.Bind<FreezerTrailController>().AsSingle();
      Container.Bind<FreezerIngredientsModel>().AsSingle();
      Container.Bind<FreezerIngredientsSpawner>().AsSingle();
      // Freezer ingredients repeat the mixer's three-factory layout, with ingredient, controller
      // and prefab-based view.
      Container.BindFactory<IngredientId, FreezerIngredientController, FreezerIngredient, FreezerIngredientFactory>();
      Container.BindFactory<FreezerIngredientView, FreezerIngredientController, FreezerIngredientControllerFactory>();
      Container.BindFactory<IngredientId, FreezerIngredientView, FreezerIngredientViewFactory>()
        .FromFactory<FreezerIngredientViewFactoryFromPrefabs>();

      // Drinks
      Container.Bind<IMachineController>().To<DrinksController>().AsSingle();
      Container.Bind<DrinksModel>().AsSingle();
      Container.Bind<DrinksArmModel>().AsSingle();
      Container.Bind<DrinksArmController>().AsSingle();
      Container.Bind<DrinksWaterModel>().AsSingle();
      // DrinksWaterModel and, below, DrinksBarModel each get their own controller through the same
      // conditional IOldController pattern.
      Container.Bind<IOldController>().To<DrinksWaterController>().WhenInjectedInto<DrinksWaterModel>();
      Container.Bind<DrinksBarModel>().AsSingle();
      Container.Bind<IOldController>().To<DrinksBarController>().WhenInjectedInto<DrinksBarModel>();

      // Fruit cutter
      Container.Bind<IMachineController>().To<FruitCutterController>().AsSingle();
      Container.Bind<FruitCutterModel>().AsSingle();
      Container.Bind<IFruitBinder>().To<FruitBinder>().AsSingle();
      // Fruit controllers are built from a view, and fruit models are then built from a
      // controller.
      Container.BindFactory<FruitView, FruitController, FruitControllerFactory>();
      Container.BindFactory<FruitController, FruitModel, FruitModelFactory>();
      Container.Bind<ProgressBarModel>().AsSingle();
      // The progress bar controller is injected only into ProgressBarModel.
      Container.Bind<IOldController>().To<ProgressBarController>().WhenInjectedInto<ProgressBarModel>();

      // Dispenser
      Container.Bind<IMachineController>().To<DispenserController>().AsSingle();
      Container.Bind<DispenserModel>().AsSingle();
      Container.Bind<DispenserIngredientsModel>().AsSingle();
      Container.Bind<DispenserIngredientSpawner>().AsSingle();
      // The dispenser uses the same ingredient, controller and view factory layout as the mixer
      // and freezer.
      Container.BindFactory<IngredientId, DispenserIngredientController, DispenserIngredient, DispenserIngredientFactory>();
      Container.BindFactory<DispenserIngredientView, DispenserIngredientController, DispenserIngredientControllerFactory>();
      Container.BindFactory<IngredientId, DispenserIngredientView, DispenserIngredientViewFactory>()
        .FromFactory<DispenserIngredientViewFactoryFromPrefabs>();
      Container.Bind<DispenserCupModel>().AsSingle();
      // Cup and input models each receive their matching controller through the conditional
      // IOldController bindings.
      Container.Bind<IOldController>().To<DispenserCupController>().WhenInjectedInto<DispenserCupModel>();
      Container.Bind<DispenserInputModel>().AsSingle();
      Container.Bind<IOldController>().To<DispenserInputController>().WhenInjectedInto<DispenserInputModel>();

      // Magic machine
      Container.Bind<IMachineController>().To<MagicMachineController>().AsSingle();
      Container.Bind<MagicMachineModel>().AsSingle();

      // Stuff
      Container.Bind<TutorialCookingStatisticsEventsHandler>().AsSingle();
      Container.Bind<DayCompleteStatisticsEventHandler>().AsSingle();
      Container.Bind<GuestStatisticsEventHandler>().AsSingle();
      Container.Bind<IAPStatisticksEventsHandler>().AsSingle();
      Container.Bind<MoneyAchiveStatisticsEventsHandler>().AsSingle();
      Container.Bind<MoneySpendStatisticsEventHandler>().AsSingle();
      Container.Bind<TutorialMachinesStatisticsEventHandler>().AsSingle();
      Container.Bind<TutorialMagicCookingStatisticsEventsHandler>().AsSingle();
      Container.Bind<DialogsStatisticsEventsHandler>().AsSingle();
      Container.Bind<MachineGameCompleteStatisticksEventHandler>().AsSingle();
      Container.Bind<TutorialRoomUpgradeStatisticsHandler>().AsSingle();
      Container.Bind<TutorialUnlockRoomStatisticsEventHandler>().AsSingle();
    }
  }
}
