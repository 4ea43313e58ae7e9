/*
 * Registers with the cafe scene's Zenject container the models, controllers, spawners and
 * factories for cafe gameplay, then adds the kitchen, windows, quest, progress, localization and
 * tutorial installers so their bindings join the same container. Nothing is built while bindings
 * run: Zenject creates an object when something first asks for it, except NonLazy bindings, which
 * it builds when the container starts. AsSingle shares one instance per concrete type across every
 * contract bound to that type, so one object can serve several interfaces. Contracts bound more
 * than once, such as the magics, wardrobe models, plot spawners and back handlers, reach a
 * consumer together when it injects a list of the contract.
 */
using DRARITEC.Audio;

using PatrolCafe.Camera;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Environment;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Input;
using PatrolCafe.Kitchen;
using PatrolCafe.Orders;
using PatrolCafe.Purchasing;
using PatrolCafe.Quests;
using PatrolCafe.Wardrobe;
using Zenject;

namespace PatrolCafe.Installers
{
    public class InstallerSceneCafe : MonoInstaller<InstallerSceneCafe>
    {
        /// <summary>
        /// Zenject calls this while setting up the scene container, before any bound object is
        /// resolved, so the order of the bindings below does not decide the order in which objects
        /// are created.
        /// </summary>
        public override void InstallBindings()
        {
            // bindings for scene specific compoennents
            Container.Bind<ISceneModel, ITickable, ILateTickable>().To<Cafe.SceneModelCafe>().AsSingle();

            // NonLazy makes the container build the audio manager at startup even if no other
            // object in the scene injects it.
            Container.Bind<AudioManager>().AsSingle().NonLazy();
            
            Container.Bind<Cafe.CafeGame>().AsSingle();
            
            Container.Bind<IPurchaseLauncher>().To<PurchaseLauncher>().AsSingle();

            // camera
            Container.Bind<CamerasContainer>().AsSingle();
            // With no To clause, Create builds a CameraModel directly and fills its constructor
            // from the container.
            Container.BindFactory<CameraModel, CameraModelFactory>();
            // Create(model, view) builds a CameraController and passes the model and view as extra
            // constructor arguments next to its injected dependencies; the next factory wraps such
            // a controller in a MovableCameraStraight.
            Container.BindFactory<CameraModel, ICameraView, ICameraController, CameraControllerFactory>().To<CameraController>();
            Container.BindFactory<ICameraController, IMovableCamera, MovableCameraFactory>().To<MovableCameraStraight>();
            
            // input
            Container.Bind<InputModel>().AsSingle();
            Container.Bind<InputController>().AsSingle();
            Container.Bind<InputView>().AsSingle();
            
            Container.Bind<EnvironmentContainer>().AsSingle();
            
            // orders and recipes
            Container.Bind<KitchenRecipeFactory>().AsSingle();
            // No scope is given, so the binding is transient: every injection of IOrder runs
            // OrderListRecipesFactory again and receives a new order.
            Container.Bind<IOrder>().FromFactory<OrderListRecipesFactory>();
            // Create(machines, ingredients) returns an IOrder made by OrderFactoryByMachines
            // rather than by a constructor; the recipe-id factory below follows the same pattern.
            Container.BindFactory<System.Collections.Generic.List<MachineTypes>, System.Collections.Generic.List<IngredientAtKitchen>, IOrder, OrderForSpecificMachineFactory>()
                .FromFactory<OrderFactoryByMachines>();
            
            Container.BindFactory<System.Collections.Generic.List<Config.RecipeId>, IOrder, OrderFactoryFromRecipeIds>()
                .FromFactory<OrderListRecipeFactoryFromRecipeIds>();
            // Builds OrderListRecipes directly, passing the recipe list and the float to its
            // constructor.
            Container.BindFactory<System.Collections.Generic.List<IKitchenRecipe>, float, OrderListRecipes, OrderListRecipesFactoryFromKitchenRecipes>();
            Container.Bind<IOrderTimeProvider>().To<OrderTimeProviderByMachine>().AsSingle();
            Container.Bind<Machines.IAvailableMachinesProvider>().To<Machines.AvailableMachinesProvider>().AsSingle();
            // Create(order) returns an Award produced by AwardFactoryFromConfigSettings.
            Container.BindFactory<IOrder, Award, AwardFactory>().FromFactory<AwardFactoryFromConfigSettings>();
            Container.Bind<AwardHandler>().AsSingle();
            Container.Bind<LevelHandler>().AsSingle();
            
            // Progress
            Container.Bind<DayStatisticsHandler>().AsSingle();
            
            Container.Bind<QuestIngredientChances>().AsSingle();
            
            Container.Bind<Ui.DialogWindowsSpawner>().AsSingle();
            Container.Bind<Cafe.UserRaitingRequestPresenter>().AsSingle();
            // cafe
            Container.Bind<Cafe.ICafeModel, IEnvironmentModel>().To<Cafe.CafeModel>().AsSingle();
            Container.Bind<Cafe.ICafeController>().To<Cafe.CafeController>().AsSingle();
            
            // AsSingle with FromFactory runs the scene factory once and shares its result as the
            // only RoomsController.
            Container.Bind<Cafe.Rooms.RoomsController>()
                .FromFactory<Cafe.Tables.RoomsControllerFactoryFromRoomsInScene>()
                .AsSingle();
            // A separate placeholder factory whose Create takes a sequence of room model/view
            // pairs and constructs a RoomsController from them.
            Container.BindFactory<System.Collections.Generic.IEnumerable<DRARITEC.MVC.ModelView<Cafe.Rooms.IRoomModel, Cafe.Rooms.IRoomView>>, Cafe.Rooms.RoomsController, Cafe.Tables.RoomControllerFactoryWithModelViews>()
                .To<Cafe.Rooms.RoomsController>();

            // Create(roomType) constructs a RoomModel with the room type as a constructor
            // argument.
            Container.BindFactory<Cafe.Rooms.RoomTypes, Cafe.Rooms.RoomModel, Cafe.Rooms.RoomModelFactory>()
                .To<Cafe.Rooms.RoomModel>();
            
            // Magic items follow the same pattern as rooms: one shared controller from the scene
            // factory, plus a factory that builds a controller from given model/view pairs.
            Container.Bind<Cafe.Items.MagicItemsController>()
                .FromFactory<Cafe.Items.MagicItemsControllerFactoryFromMagicItemsInScene>()
                .AsSingle();
            Container.BindFactory<System.Collections.Generic.IEnumerable<DRARITEC.MVC.ModelView<Cafe.Items.MagicItemModel, Cafe.Items.MagicItemView>>, 
                    Cafe.Items.MagicItemsController, Cafe.Items.MagicItemsControllerFactoryWithModelViews>()
                .To<Cafe.Items.MagicItemsController>();
            Container.BindFactory<Cafe.Items.Items, Cafe.Items.MagicItemModel, Cafe.Items.MagicItemModelFactory>()
                .To<Cafe.Items.MagicItemModel>();

            // Tables follow the same pattern as rooms and magic items: one shared controller from
            // the scene factory, plus a factory that builds one from model/view pairs.
            Container.Bind<Cafe.Tables.ITableProvider>().To<Cafe.Tables.TableProvider>().AsSingle();
            Container.Bind<Cafe.Tables.ITablesController>()
                .FromFactory<Cafe.Tables.TablesControllerFactoryFromTablesInScene>()
                .AsSingle();
            Container.BindFactory<System.Collections.Generic.IEnumerable<DRARITEC.MVC.ModelView<Cafe.Tables.ITableModel, Cafe.Tables.ITableView>>, 
                Cafe.Tables.ITablesController, Cafe.Tables.TableControllerFactoryWithModelViews>()
                .To<Cafe.Tables.TablesController>();
            
            // The character controller reuses ITableModel but pairs it with ITableCharacterView,
            // so it gets a separate scene factory and a separate model/view factory.
            Container.Bind<Cafe.Tables.ITablesCharacterController>()
                .FromFactory<Cafe.Tables.TablesCharacterControllerFactoryFromTablesInScene>()
                .AsSingle();
            Container.BindFactory<System.Collections.Generic.IEnumerable<DRARITEC.MVC.ModelView<Cafe.Tables.ITableModel, ITableCharacterView>>, 
                Cafe.Tables.ITablesCharacterController, Cafe.Tables.TablesCharacterControllerFactoryWithModelViews>()
                .To<Cafe.Tables.TablesCharacterController>();
            
            // Takes no arguments; each Create returns a new TableModel.
            Container.BindFactory<Cafe.Tables.ITableModel, 
                Cafe.Tables.TableModelFactory>()
                .To<Cafe.Tables.TableModel>();

            Container.Bind<Cafe.Tables.TableCleanFxSpawner>().AsSingle();
            Container.Bind<Cafe.Tables.TableCleanRewardSpawner>().AsSingle();
            
            Container.Bind<Cafe.Guests.IGuestsModel>()
                .To<Cafe.Guests.GuestsModel>() 
                .AsSingle(); 
            Container.Bind<Cafe.Guests.GuestSpawner>().AsSingle();
            // Two factories both build Guest: this one from a table alone, the next from a table
            // and an order.
            Container.BindFactory<Cafe.Tables.ITableModel, 
                Cafe.Guests.IGuest, 
                Cafe.Guests.GuestModelFactory>()
                .To<Cafe.Guests.Guest>();
            Container.BindFactory<Cafe.Tables.ITableModel, 
                    IOrder, 
                    Cafe.Guests.IGuest, 
                    Cafe.Guests.GuestModelFactoryWithTableOrder>()
                .To<Cafe.Guests.Guest>();
            
            // The character guest takes its table, order, controller and GuestCharacters kind as
            // constructor arguments.
            Container.BindFactory<Cafe.Tables.ITableModel, 
                    IOrder, 
                    Cafe.Guests.IGuestController, GuestCharacters,
                    Cafe.Guests.IGuest, 
                    Cafe.Guests.GuestCharacterModelFactory>()
                .To<Cafe.Guests.GuestCharacterModel>();
            // AsTransient gives every injection its own GuestController, so no two consumers
            // receive the same instance.
            Container.Bind<Cafe.Guests.IGuestController>().To<Cafe.Guests.GuestController>().AsTransient();
            Container.BindFactory<Cafe.Guests.IGuestView, 
                Cafe.Guests.IGuestController, 
                Cafe.Guests.GuestCharacterControllerFactory>()
                .To<Cafe.Guests.GuestController>();
            // Transient with FromFactory: each injection of IGuestView runs the prefab factory
            // again and gets a new view.
            Container.Bind<Cafe.Guests.IGuestView>()
                .FromFactory<Cafe.Guests.GuestViewFactoryFromPrefabs>()
                .AsTransient();
            Container.BindFactory<GuestCharacters, 
                    Cafe.Guests.IGuestView, 
                    Cafe.Guests.GuestCharacterViewFactory>()
                .FromFactory<Cafe.Guests.GuestCharacterViewFactoryFromPrefabs>();

            Container.Bind<Cafe.WayPointsContainer>().AsSingle();

            Container.Bind<GirlsNavigationModel>().AsSingle();
            Container.Bind<GirlsNavigationController>().AsSingle();
            Container.Bind<GirlsModel>().AsSingle();
            // AsSingle is keyed by concrete type, so this reuses the GirlsModel instance bound
            // just above; IWardrobeModel is also bound to DressroomModel further down, so the
            // contract has two implementations.
            Container.Bind<IWardrobeModel>().To<GirlsModel>().AsSingle();
            Container.Bind<GirlsController>().AsSingle();
            Container.Bind<GirlsSpawner>().AsSingle();
            Container.BindFactory<Cafe.Girls.Girls, GirlModel, 
                    GirlModelFactory>()
                ;
            Container.BindFactory<IGirlModel, 
                    IGirlView, 
                    GirlController, 
                    GirlControllerFactory>()
                ;
            // Create(girl, wayPoint) returns a GirlView made by the prefab factory.
            Container.BindFactory<Cafe.Girls.Girls, 
                    Cafe.Tables.WayPoint, 
                    GirlView, 
                    GirlViewFactory>()
                .FromFactory<GirlViewFactoryFromPrefabs>();
            Container.Bind<NewGirlsPresenter>().AsSingle();

            Container.Bind<PatrolCafe.Chars.CharacterSpawner>().AsSingle();
            Container.Bind<PatrolCafe.Chars.CharacterContainer>().AsSingle();
            Container.Bind<PatrolCafe.Chars.PlotCharacterProvider>().AsSingle();
            // GirlsController and CharacterContainer both register as plot character spawners,
            // each reusing the single instance from its own AsSingle binding.
            Container.Bind<PatrolCafe.Chars.IPlotCharacterSpawner>().To<GirlsController>().AsSingle();
            Container.Bind<PatrolCafe.Chars.IPlotCharacterSpawner>().To<PatrolCafe.Chars.CharacterContainer>().AsSingle();
            Container.BindFactory<PatrolCafe.Chars.Characters, PatrolCafe.Chars.CharacterModel, 
                    PatrolCafe.Chars.CharacterModelFactory>()
                ;
            Container.BindFactory<PatrolCafe.Chars.CharacterModel, 
                    PatrolCafe.Chars.CharacterView, 
                    PatrolCafe.Chars.CharacterController, 
                    PatrolCafe.Chars.CharacterControllerFactory>()
                ;
            Container.BindFactory<PatrolCafe.Chars.Characters, 
                    Cafe.Tables.WayPoint, 
                    PatrolCafe.Chars.CharacterView, 
                    PatrolCafe.Chars.CharacterViewFactory>()
                .FromFactory<PatrolCafe.Chars.CharacterViewFactoryFromPrefabs>();

            // magics            
            Container.Bind<Magic.CharmMultiplier>().AsSingle();
            Container.Bind<Magic.FreezeDelay>().AsSingle();
            Container.Bind<Magic.IMagicsModel>().To<Magic.MagicsModel>().AsSingle();
            // Four magics share the IMagic contract; a consumer receives all four by injecting a
            // list, while a plain IMagic injection has more than one match.
            Container.Bind<Magic.IMagic>().To<Magic.Charm>().AsSingle();
            Container.Bind<Magic.IMagic>().To<Magic.Teleport>().AsSingle();
            Container.Bind<Magic.IMagic>().To<Magic.Call>().AsSingle();
            Container.Bind<Magic.IMagic>().To<Magic.Freeze>().AsSingle();
            
            Container.Bind<Magic.IMagicUiInfoProvider>().To<Magic.MagicUiInfoProvider>().AsSingle();
            
            // dressroom
            Container.Bind<WardrobeContainer>().AsSingle().NonLazy();
            Container.Bind<IDressroomModel>().To<DressroomModel>().AsSingle();
            // Reuses the DressroomModel instance bound as IDressroomModel, making it the second
            // IWardrobeModel after GirlsModel.
            Container.Bind<IWardrobeModel>().To<DressroomModel>().AsSingle();
            Container.Bind<DressroomController>().AsSingle();
            Container.Bind<DressroomGirlsSpawner>().AsSingle();
            Container.BindFactory<Cafe.Girls.Girls,
                    DressroomGirlModel,
                    DressroomGirlModelFactory>()
                ;
            Container.BindFactory<IDressroomGirlModel,
                    IDressroomGirlView,
                    DressroomGirlController,
                    DressroomGirlControllerFactory>()
                ;
            Container.BindFactory<Cafe.Girls.Girls,
                    DressroomGirlView,
                    DressroomGirlViewFactory>()
                .FromFactory<DressroomGirlViewFactoryFromPrefabs>();
            Container.Bind<WardrobeBonusContainer>().AsSingle();
            // Create(bonusType, value) constructs a WardrobeBonus directly, passing both arguments
            // to its constructor.
            Container.BindFactory<ClothesBonusTypes, float, WardrobeBonus, WardrobeBonusFactory>();
            
            // reworked input in some degree
            Container.Bind<EscapeKeyHandler>().AsSingle();
            // One BackAndroidHandlerApplication instance serves both its own type and
            // IBackAndroidHandler; the next line adds the windows handler as a second
            // IBackAndroidHandler.
            Container.Bind<IBackAndroidHandler, BackAndroidHandlerApplication>().To<BackAndroidHandlerApplication>().AsSingle();
            Container.Bind<IBackAndroidHandler>().To<Assets.Scripts.Ui.BackAndroidHandlerWindows>().AsSingle();

            // NonLazy creates the notification spawner when the container starts.
            Container.Bind<Notifications.NotificationSpawner>().AsSingle().NonLazy();
            
            // Each Install runs the named installer's bindings into this same container.
            Container.Install<InstallerKitchen>();
            Container.Install<InstallerWindowsSceneCafe>();
            Container.Install<InstallerQuests>();
            Container.Install<InstallerProgress>();
            Container.Install<InstallerLocalizationDataProvider>(); // because he uses InstallerWindowsSceneCafe
            Container.Install<InstallerDynamicTutorials>();
        }
    }
}
