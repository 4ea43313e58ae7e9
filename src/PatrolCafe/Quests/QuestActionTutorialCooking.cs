/*
 * Runs a scripted first-cooking tutorial as a state machine polled every frame. It spawns one
 * guest with an order built from the configured recipes, then guides the player through taking the
 * order, entering the kitchen, baking, pouring a drink, serving and collecting the award. Update
 * switches on _state to one handler per step; each handler polls guest, kitchen, machine or window
 * state, returns early until its condition holds, then opens the next phrase or fader and moves
 * _state on. Two shared waits, one for a machine and kitchen state and one for the cooked-recipe
 * window to close, keep their follow-up step and callback in _nextState and _onEnterNextState.
 * After the award it spawns more guests until enough are awarded, then sets IsCompleted.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using PatrolCafe.Cafe;
using PatrolCafe.Config;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Machines;
using PatrolCafe.Machines.Drinks;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Chars;
using PatrolCafe.Config.Quests;
using PatrolCafe.Orders;
using PatrolCafe.Ui;
using PatrolCafe.Camera;
using PatrolCafe.Environment;
using PatrolCafe.Kitchen;
using UnityEngine;
using PatrolCafe.Input;
using PatrolCafe.Statistics;
using PatrolCafe.Cafe.Tables;
using PatrolCafe.Machines.Bake;

namespace PatrolCafe.Quests {
    /// <summary>
    /// Tutorial data comes from the config bound to the base class through ConfigQuestAction:
    /// recipes, phrases, dialogs, focus settings and guest counts. Start sets _guest and the first
    /// state, which Update's handlers then read.
    /// </summary>
    public class QuestActionTutorialCooking : BaseQuestAction<ConfigQuestActionTutorialCooking> {
        /// <summary>
        /// Index of the recipe unlocked first. With Recipes = [A, B], B at index 1 is allowed on
        /// kitchen entry, and A at index FirstRecipeIndex - 1 = 0 is allowed when the second
        /// machine is pointed at.
        /// </summary>
        const int FirstRecipeIndex = 1;

        readonly IGuestsModel _guestsModel;
        readonly WindowsSpawner _windowsSpawner;
        readonly DialogWindowsSpawner _dialogWindowsSpawner;
        readonly WindowsContainer _windowsContainer;
        readonly OrderFactoryFromRecipeIds _orderFactoryFromIds;
        readonly EnvironmentContainer _environmentContainer;
        readonly IKitchenModel _kitchen;
        readonly MachinesContainer _machinesContainer;
        readonly InputModel _inputModel;
        readonly IMovableCamera _movableCamera;
        readonly QuestActionFactory _questActionFactory;
        readonly WayPointsContainer _wayPointsContainer;
        readonly PlotCharacterProvider _plotCharacterContainer;
        readonly GirlsController _girlsController;
        readonly TutorialCookingStatisticsEventsHandler _cookingStatistics;

        /// <summary>
        /// Resolved lazily and cached once the window exists; null while it does not, so a caller
        /// can try again next frame.
        /// </summary>
        CookedOrderWindowModel CookedOrderWindow =>
            _cookedOrderWindow ?? (_cookedOrderWindow = _windowsContainer.GetWindow<CookedOrderWindowController>()?.Model);

        /// <summary>
        /// Looked up and cast on first use, then cached. If the cast gives null, the
        /// null-coalescing assignment repeats the lookup on the next access.
        /// </summary>
        BakeryModel Bakery =>
            _bakery ?? (_bakery = _machinesContainer.GetMachine(MachineTypes.Machine2_Bakery) as BakeryModel);

        /// <summary>
        /// Same caching as Bakery, for the drinks machine; every drinks step reads the machine
        /// through this property.
        /// </summary>
        DrinksModel Drinks =>
            _drinks ?? (_drinks = _machinesContainer.GetMachine(MachineTypes.Machine1_Drinks) as DrinksModel);
        
        /// <summary>
        /// Current tutorial step. Update and LateUpdate switch on it, and each handler writes the
        /// step that follows.
        /// </summary>
        TutorialCookingStates _state;
        /// <summary>
        /// The step and callback to apply when a shared wait (a machine state, or the cooked-recipe
        /// window closing) ends. The state is set before the callback runs, so a callback can
        /// overwrite both by starting another wait.
        /// </summary>
        TutorialCookingStates _nextState;
        Action _onEnterNextState;

        IGuest _guest;
        ITableModel _tableModel;
        
        /// <summary>
        /// The pair UpdateWaitingForMachine compares each frame: both the kitchen's selected
        /// machine and its state must match.
        /// </summary>
        MachineTypes _machineTypeWaiting;
        KitchenModelStates _kitchenStateWaiting;

        /// <summary>
        /// The single fader, reused by GetTutorialFaderModel while it is still open;
        /// CloseTutorialFader nulls it so the next request spawns a fresh one.
        /// </summary>
        TutorialFaderWindowModel _tutorialFader;
        /// <summary>
        /// The last phrase opened by TryOpeningPhrase; most pointing steps wait for it to reach
        /// Closed before showing their fader.
        /// </summary>
        DialogWindowModel _phraseWindow;
        CookedRecipeWindowModel _cookedRecipeWindow;
        ProgressOrderWindowController _progressOrderWindow;
        CookedOrderWindowModel _cookedOrderWindow;
        /// <summary>
        /// The quest action started by TryOpeningDialog; Update and LateUpdate forward to it before
        /// handling their own state.
        /// </summary>
        IQuestAction _currentDialog;

        BakeryModel _bakery;
        /// <summary>
        /// Set to true the first frame the bakery reports the green zone, so
        /// UpdateBakeryFirstClicked can tell a drop from green into yellow apart from a yellow
        /// reading seen before green was ever reached.
        /// </summary>
        bool _bakeryWasInGreenZone;
        DateTime _timeStartedYellow;

        DrinksModel _drinks;

        /// <summary>
        /// The guests model's awarded count as last seen in the final step; it starts at 0, and
        /// each change spawns one more guest.
        /// </summary>
        int _awarderGuestsCount;
        public QuestActionTutorialCooking(BaseConfigQuestAction configQuestAction, IGuestsModel guestsModel,
                                          CamerasContainer camerasContainer, WindowsSpawner windowsSpawner,
                                          DialogWindowsSpawner dialogWindowsSpawner, WindowsContainer windowsContainer,
                                          OrderFactoryFromRecipeIds orderFactoryFromIds, EnvironmentContainer environmentContainer,
                                          IKitchenModel kitchen, MachinesContainer machinesContainer, InputModel inputModel,
                                          QuestActionFactory questActionFactory, WayPointsContainer wayPointsContainer,
                                          PlotCharacterProvider plotCharacterContainer, GirlsController girlsController,
                                          TutorialCookingStatisticsEventsHandler tutorialCooking) : base(
            configQuestAction) {
            _guestsModel = guestsModel;
            _windowsSpawner = windowsSpawner;
            _dialogWindowsSpawner = dialogWindowsSpawner;
            _windowsContainer = windowsContainer;
            _orderFactoryFromIds = orderFactoryFromIds;
            _environmentContainer = environmentContainer;
            _kitchen = kitchen;
            _machinesContainer = machinesContainer;
            _inputModel = inputModel;
            // Only the movable camera is kept from the cameras container.
            _movableCamera = camerasContainer.MovableCamera;
            _questActionFactory = questActionFactory;
            _wayPointsContainer = wayPointsContainer;
            _plotCharacterContainer = plotCharacterContainer;
            _cookingStatistics = tutorialCooking;
            _girlsController = girlsController;
        }
        
        /// <summary>
        /// Once true, Update returns at once. LateUpdate does not check it, but it still forwards
        /// to the dialog, and the final state matches neither of its cases.
        /// </summary>
        public override bool IsCompleted { get; protected set; }
        
        public override void Start() {
            // The order holds every configured recipe, not just the one unlocked first.
            IOrder order = _orderFactoryFromIds.Create(ConfigQuestAction.Recipes.ToList());
            _guest = _guestsModel.SpawnGuestStandard(order);
            _state = TutorialCookingStates.GuestWalking;
            // Forbids the girls' Tray state for the whole tutorial;
            // UpdateWaitingForAdditionalGuestsAwarded lifts this by passing null.
            _girlsController.DenyStates(new[] { GirlStates.Tray });
        }
        
        public override void Update() {
            if (IsCompleted) {
                return;
            }
            // The dialog updates before the state handler, so a handler that checks
            // _currentDialog.IsCompleted sees the dialog as it stands after this frame's update.
            if (_currentDialog != null) {
                _currentDialog.Update();
            }
            switch (_state) {
                case TutorialCookingStates.None:
                    break;
                case TutorialCookingStates.GuestWalking:
                    UpdateGuestWalking();
                    break;
                case TutorialCookingStates.GuestReadyToOrder:
                    UpdateGuestReadyToOrder();
                    break;
                case TutorialCookingStates.PointReadyToOrder:
                    PointGuestReadyToOrder();
                    break;
                case TutorialCookingStates.FaderOnOrderBubble:
                    UpdateFaderOnBubble();
                    break;
                case TutorialCookingStates.PointOnOrderBubble:
                    PointOrderOnBubble();
                    break;
                case TutorialCookingStates.ShowingOrder:
                    UpdateShowingOrder();
                    break;
                case TutorialCookingStates.PointOnEnterKitchen:
                    PointOnEnterKitchen();
                    break;
                case TutorialCookingStates.EnteredKitchen:
                    UpdateEnteredKitchen();
                    break;
                case TutorialCookingStates.PointToFirstMachine:
                    PointToFirstMachine();
                    break;
                case TutorialCookingStates.ChoseFirstMachine:
                    UpdateChoseFirstMachine();
                    break;
                case TutorialCookingStates.WaitingForMachine:
                    UpdateWaitingForMachine();
                    break;
                case TutorialCookingStates.PointOnBakery:
                    PointOnBakery();
                    break;
                // PointOnBakeryOff and BakeryShowingTemperatureIndicator wait for a bake button
                // click that is polled in LateUpdate instead. They are listed here so the default
                // case does not throw.
                case TutorialCookingStates.PointOnBakeryOff:
                    break;
                case TutorialCookingStates.BakeryFirstClicked:
                    UpdateBakeryFirstClicked();
                    break;
                case TutorialCookingStates.BakeryLoweredInYellow:
                    UpdateBakeryLoweredInYellow();
                    break;
                case TutorialCookingStates.BakeryShowingTemperatureIndicator:
                    break;
                case TutorialCookingStates.BakeryWaitingCompleted:
                    UpdateBakeryWaitingCompleted();
                    break;
                case TutorialCookingStates.PointOnMachineTutorialPass:
                    PointOnMachineTutorialPass();
                    break;
                case TutorialCookingStates.WaitingForNextIngredientClick:
                    UpdateWaitingForNextIngredientClick();
                    break;
                case TutorialCookingStates.PointToSecondMachine:
                    PointToSecondMachine();
                    break;
                case TutorialCookingStates.ChoseSecondMachine:
                    UpdateChoseSecondMachine();
                    break;
                case TutorialCookingStates.PointOnDrinks:
                    PointOnDrinks();
                    break;
                case TutorialCookingStates.DrinksEntered:
                    UpdateDrinksEntered();
                    break;
                case TutorialCookingStates.PointToDrinksNeedPullHarder:
                    PointToDrinksNeedPullHarder();
                    break;
                case TutorialCookingStates.DrinksWaitingForResult:
                    UpdateDrinksWaitingForResult();
                    break;
                case TutorialCookingStates.PointOnDrinksDrop:
                    PointOnDrinksDrop();
                    break;
                case TutorialCookingStates.DrinksWaitingForDrop:
                    UpdateDrinksWaitingForDrop();
                    break;
                case TutorialCookingStates.DrinksWaitingCompleted:
                    UpdateDrinksWaitingCompleted();
                    break;
                case TutorialCookingStates.PointOnGivingOrderToGuest:
                    PointOnGivingOrderToGuest();
                    break;
                case TutorialCookingStates.WaitingForGivingOrderToGuest:
                    UpdateWaitingForGivingOrderToGuest();
                    break;
                case TutorialCookingStates.PointOnAwardBubbleClicked:
                    PointOnAwardBubbleClicked();
                    break;
                case TutorialCookingStates.WaitingForAwardBubbleClicked:
                    UpdateWaitingForAwardBubleClicked();
                    break;
                case TutorialCookingStates.WaitingForTakeAward:
                    UpdateWaitingForTakeAward();
                    break;
                case TutorialCookingStates.WaitingForAdditionalGuestsAwarded:
                    UpdateWaitingForAdditionalGuestsAwarded();
                    break;
                // Any state without a case throws, so a new enum value needs a case here even if
                // it does nothing.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override void LateUpdate() {
            if (_currentDialog != null) {
                _currentDialog.LateUpdate();
            }
            // Only the two bakery click states are handled here; each reads
            // Bakery.IsBakeButtonClicked in LateUpdate rather than in Update.
            switch (_state) {
                case TutorialCookingStates.PointOnBakeryOff:
                    LateUpdateBakeryEntered();
                    break;
                case TutorialCookingStates.BakeryShowingTemperatureIndicator:
                    LateUpdateBakeryShowingTemperatureIndicator();
                    break;
            }
        }

        void UpdateGuestWalking() {
            if (_guest.State != GuestStates.ReadyToOrder) {
                return;
            }
            // Goes straight to PointReadyToOrder, which waits for the dialog opened on the next
            // line to complete.
            _state = TutorialCookingStates.PointReadyToOrder;
            TryOpeningDialog(TutorialDialogs.WithBubbleOrder);
            // When the config follows the guest, the camera centres on them and player camera
            // movement stays locked until the award bubble is tapped in
            // UpdateWaitingForAwardBubleClicked.
            if (ConfigQuestAction.IsFollowingGuest) {
                _movableCamera.LookAt(_guest.Position);
                _inputModel.CanMoveCamera = false;
            }
        }
        
        void UpdateGuestReadyToOrder() {
            if (_phraseWindow.State != WindowStates.Closed) {
                return;
            }
            _phraseWindow = null;
            TryOpeningPhrase(TutorialDialogs.BeforeBubbleOrderClick, false);
            _state = TutorialCookingStates.PointReadyToOrder;
        }

        void PointGuestReadyToOrder() {
            if (!_currentDialog.IsCompleted) {
                return;
            }
            // Waits for the ready-to-order dialog, then focuses the fader on the guest. The step
            // ends only when UpdateFaderOnBubble finds the take-order window open.
            _cookingStatistics.SendCustomersEvents("Phase1_tap");
            _cookingStatistics.SendCustomersEvents("Phase2_tap");
            var fader = GetTutorialFaderModel(TutorialFaderFocusScales.Guest);
            fader.WorldToViewportPoint(_guest.FocusPosition);
            _state = TutorialCookingStates.FaderOnOrderBubble;
        }

        void UpdateFaderOnBubble() {
            var takeOrderWindow = _windowsContainer.GetWindow<TakeOrderWindowController>();
            if (takeOrderWindow == null) {
                return;
            }
            _cookingStatistics.SendCustomersEvents("Bubble_tap");
            // Locks the window to taking the order: close buttons are blocked and decline is
            // hidden, so this path is the only way on.
            takeOrderWindow.BlockCloseButtons();
            TakeOrderWindowModel takeOrderModel = takeOrderWindow.Model;
            takeOrderModel.CanOnlyTakeOrder.Value = true;
            takeOrderModel.IsDeclineOrderButtonActive = false;
            ClosePhraseWindow();
            CloseTutorialFader();
            TryOpeningPhrase(TutorialDialogs.OnTakeOrderWindow, false);
            _state = TutorialCookingStates.PointOnOrderBubble;
        }

        void PointOrderOnBubble() {
            // Runs after the take-order phrase closes, then points the fader at the take-order
            // button.
            if (_phraseWindow.State != WindowStates.Closed) {
                return;
            }
            _cookingStatistics.SendCustomersEvents("Bubble_phase1_tap");
            var fader = GetTutorialFaderModel(TutorialFaderFocusScales.TakeOrderButton);
            Vector3 position = GetOrderButtonPosition();
            fader.FocusWorldPosition.Value = position;
            _state = TutorialCookingStates.ShowingOrder;
        }

        /// <summary>
        /// Returns Vector3.zero when the take-order window is not open, which then becomes the
        /// fader's focus position.
        /// </summary>
        Vector3 GetOrderButtonPosition() {
            var takeOrderWindow = _windowsContainer.GetWindow<TakeOrderWindowController>();
            return takeOrderWindow == null ? Vector3.zero : takeOrderWindow.Model.TakeOrderButtonPosition;
        }

        void UpdateShowingOrder() {
            // Moves on only once the active environment is the kitchen.
            if (_environmentContainer.ActiveEnvironmentType != Environments.Kitchen) {
                return;
            }
            _cookingStatistics.SendCustomersEvents("Order_tap");
            ClosePhraseWindow();
            CloseTutorialFader();
            TryOpeningPhrase(TutorialDialogs.OnKitchenEnter, false);
            // Restricts the kitchen to the config recipe at FirstRecipeIndex. With Recipes = [A,
            // B], only B may be picked until PointToSecondMachine allows A.
            _kitchen.TutorialAllowedRecipe = ConfigQuestAction.Recipes[FirstRecipeIndex];
            _state = TutorialCookingStates.PointOnEnterKitchen;
        }
        
        void PointOnEnterKitchen() {
            if (_phraseWindow.State != WindowStates.Closed) {
                return;
            }
            _cookingStatistics.SendBakeryEvents("Phase1_tap");

            // Blocks the progress-order window's close buttons and points the fader at its recipe
            // button at FirstRecipeIndex.
            _progressOrderWindow = _windowsContainer.GetWindow<ProgressOrderWindowController>();
            _progressOrderWindow.BlockCloseButtons();
            var fader = GetTutorialFaderModel(TutorialFaderFocusScales.ProgressWindowRecipeButton);
                fader.FocusWorldPosition.Value =
                    _progressOrderWindow.RecipeButtonPositions[FirstRecipeIndex];
                _state = TutorialCookingStates.EnteredKitchen;
        }

        void UpdateEnteredKitchen() {
            // Compares the kitchen's selected recipe id with the order's recipe at
            // FirstRecipeIndex, so the step ends only when the player picks that recipe.
            if (_kitchen.SelectedRecipe != _kitchen.Order.KitchenRecipes[FirstRecipeIndex].Recipe.Id) {
                return;
            }
            _cookingStatistics.SendBakeryEvents("Pancakes_tap");
            
            // The back button stays disabled until PointOnGivingOrderToGuest enables it again.
            _kitchen.IsButtonBackAllowed = false;
            ClosePhraseWindow();
            CloseTutorialFader();
            // The first machine is whichever one the recipe's first uncooked ingredient needs. The
            // wait ends when the kitchen has that machine selected and is Idle, and
            // OnZoomedToFirstMachine then opens the click prompt.
            WaitForMachineInKitchen(_kitchen.Order.KitchenRecipes[FirstRecipeIndex].NotCookedIngredients.FirstOrDefault().Ingredient.MachineType,
                                    KitchenModelStates.Idle,
                                    TutorialCookingStates.PointToFirstMachine,
                                    OnZoomedToFirstMachine);
        }

        void OnZoomedToFirstMachine() {
            TryOpeningPhrase(TutorialDialogs.FirstMachineClick, false);
        }
        
        //нажать на первую машину
        void PointToFirstMachine() {
            // After the prompt closes, the fader marks the machine-on-table place, and
            // ChoseFirstMachine waits for the camera to start moving there.
            if (_phraseWindow.State != WindowStates.Closed) {
                return;
            }
            _cookingStatistics.SendBakeryEvents("Phase2_tap");
            var fader = GetTutorialFaderModel(TutorialFaderFocusScales.MachineOnTable);
            fader.WorldToViewportPoint(_kitchen.GetKitchenPlacePosition(KitchenPlaceTypes.MachineOnTable));
            _state = TutorialCookingStates.ChoseFirstMachine;
        }

        void UpdateChoseFirstMachine() {
            // The kitchen state MovingCameraToMachine marks the tap on the machine. The bakery is
            // put into tutorial mode before the wait, which targets the kitchen's selected machine
            // reaching PlayingMachine.
            if (_kitchen.State != KitchenModelStates.MovingCameraToMachine) {
                return;
            }
            _cookingStatistics.SendBakeryEvents("Tap");
            ClosePhraseWindow();
            CloseTutorialFader();
            SetBakeryTutorial(true);
            WaitForMachineInKitchen(_kitchen.SelectedMachine,
                                    KitchenModelStates.PlayingMachine,
                                    TutorialCookingStates.PointOnBakery,
                                    OnEnteredBakery);
        }

        /// <summary>
        /// true fixes the target zone at its maximum, turns on the tutorial temperature,
        /// acceleration and velocity modes and turns off the built-in instruction. false reverses
        /// every flag.
        /// </summary>
        void SetBakeryTutorial(bool tutorial) {
            Bakery.IsTutorialTargetZoneMoving = !tutorial;
            Bakery.IsTutorialTargetZoneMax = tutorial;
            Bakery.IsTutorialIncreasingTemperature = tutorial;
            Bakery.IsTutorialAcceleration = tutorial;
            Bakery.IsTutorialVelocity = tutorial;
            Bakery.CanPlayInstruction = !tutorial;
        }
        
        void OnEnteredBakery() {
            TryOpeningPhrase(TutorialDialogs.BakeryFirstClick, false);
        }

        void PointOnBakery() {
            if (_phraseWindow.State != WindowStates.Closed) {
                return;
            }
            _cookingStatistics.SendBakeryEvents("Phase3_tap");
            var fader = GetTutorialFaderModel(TutorialFaderFocusScales.BakeryBakeButton);
            fader.WorldToViewportPoint(Bakery.PositionBakeButton);
            // PointOnBakeryOff does nothing in Update; LateUpdateBakeryEntered waits there for the
            // bake button click.
            _state = TutorialCookingStates.PointOnBakeryOff;
        }

        void LateUpdateBakeryEntered() {
            if (!Bakery.IsBakeButtonClicked) {
                return;
            }
            _cookingStatistics.SendBakeryEvents("Button_tap1");
            // After the first click, the tutorial temperature increase is stopped and further
            // increase is blocked. UpdateBakeryFirstClicked relies on this to see the reading
            // leave green for yellow.
            Bakery.IsTutorialIncreasingTemperature = false;
            Bakery.IsTutorialBlockIncreasingTemperature = true;
            ClosePhraseWindow();
            CloseTutorialFader();
            _state = TutorialCookingStates.BakeryFirstClicked;
        }

        void UpdateBakeryFirstClicked() {
            if (Bakery.IsInGreenZone) {
                _bakeryWasInGreenZone = true;
            }
            // Moves on only after green has been seen and the bakery is now out of green but in
            // yellow. For example, the frames green, green, yellow move on at the third, while a
            // yellow reading before any green keeps waiting.
            if (!_bakeryWasInGreenZone || Bakery.IsInGreenZone || !Bakery.IsInYellowZone) {
                return;
            }
            // Freezes the bakery and its progress while the continue prompt is shown.
            Bakery.IsTutorialStop = true;
            Bakery.IsTutorialProgressBlocked = true;
            TryOpeningPhrase(TutorialDialogs.BakeryContinueClick, false);
            _state = TutorialCookingStates.BakeryLoweredInYellow;
        }

        /// <summary>
        /// Lasts exactly one frame: it shows the fader on the bake button and lifts the temperature
        /// block without waiting for the phrase, then hands the click check to LateUpdate.
        /// </summary>
        void UpdateBakeryLoweredInYellow() {
            var focusFader = GetTutorialFaderModel(TutorialFaderFocusScales.BakeryBakeButton);
            focusFader.WorldToViewportPoint(Bakery.PositionBakeButton);
            Bakery.IsTutorialBlockIncreasingTemperature = false;
            _state = TutorialCookingStates.BakeryShowingTemperatureIndicator;
        }

        void LateUpdateBakeryShowingTemperatureIndicator() {
            if (!Bakery.IsBakeButtonClicked) {
                return;
            }
            _cookingStatistics.SendBakeryEvents("Phase4_tap");
            _cookingStatistics.SendBakeryEvents("Button_tap2");
            CloseTutorialFader();
            // The second click unfreezes the bakery and its progress. The continue phrase stays
            // open until UpdateBakeryWaitingCompleted closes it.
            Bakery.IsTutorialStop = false;
            Bakery.IsTutorialProgressBlocked = false;
            _state = TutorialCookingStates.BakeryWaitingCompleted;
        }

        void UpdateBakeryWaitingCompleted() {
            // A non-null CookedIngredients marks the bake as finished.
            if (Bakery.CookedIngredients == null) {
                return;
            }
            SetBakeryTutorial(false);
            
            ClosePhraseWindow();
            // The cooked-recipe prompt leads to a wait for the drinks machine with the kitchen
            // Idle. The WaitingForMachine passed as next state is replaced at once by the
            // callback's own WaitForMachineInKitchen call.
            WaitForNextIngredientClicked(TutorialDialogs.BakeryCompleted, TutorialCookingStates.WaitingForMachine, () => {
                WaitForMachineInKitchen(MachineTypes.Machine1_Drinks,
                                        KitchenModelStates.Idle,
                                        TutorialCookingStates.PointToSecondMachine,
                                        OnZoomedToSecondMachine);
            });
        }

        void OnZoomedToSecondMachine() {
            TryOpeningPhrase(TutorialDialogs.SecondMachineClick, false);
        }

        void PointToSecondMachine() {
            if (_phraseWindow.State != WindowStates.Closed) {
                return;
            }
            _cookingStatistics.SendBakeryEvents("Phase5_tap");
            var fader = GetTutorialFaderModel(TutorialFaderFocusScales.MachineOnTable);
            fader.WorldToViewportPoint(_kitchen.GetKitchenPlacePosition(KitchenPlaceTypes.MachineOnTable));
            // Unlocks the order's recipe at FirstRecipeIndex - 1 = 0, the one left after the
            // first.
            _kitchen.TutorialAllowedRecipe = _kitchen.Order.KitchenRecipes[FirstRecipeIndex-1].Recipe.Id;
            _state = TutorialCookingStates.ChoseSecondMachine;
        }
        
        void UpdateChoseSecondMachine() {
            // Moves on when the drinks machine is tapped. Its input stays blocked until
            // PointOnDrinks, while the kitchen zooms in and the intro phrase shows.
            if (!Drinks.IsClicked) {
                return;
            }
            _cookingStatistics.SendBakeryEvents("Next_machine_tap");
            CloseTutorialFader();
            ClosePhraseWindow();
            Drinks.SetInputBlocked(true);
            WaitForMachineInKitchen(MachineTypes.Machine1_Drinks,
                                    KitchenModelStates.PlayingMachine,
                                    TutorialCookingStates.PointOnDrinks,
                                    OnDrinksPrepared);
        }
        
        void OnDrinksPrepared() {
            TryOpeningPhrase(TutorialDialogs.DrinksEntered, false);
        }

        void PointOnDrinks() {
            if (_phraseWindow.State != WindowStates.Closed) {
                return;
            }
            _cookingStatistics.SendDrinksEvents("Phase1_tap");
            _cookingStatistics.SendDrinksEvents("Tap");
            var fader = GetTutorialFaderModel(TutorialFaderFocusScales.DrinksArmKnob);
            fader.WorldToViewportPoint(Drinks.PositionKnob);
            // The tutorial modes are turned on before input is unblocked, so the first pull
            // already runs in tutorial mode.
            SetDrinksTutorial(true);
            Drinks.SetInputBlocked(false);
            
            _state = TutorialCookingStates.DrinksEntered;
        }

        /// <summary>
        /// true turns on the tutorial zones, prediction and progress and turns off the built-in
        /// instruction; false reverses them.
        /// </summary>
        void SetDrinksTutorial(bool tutorial) {
            Drinks.IsTutorialZones = tutorial;
            Drinks.IsTutorialPrediction = tutorial;
            Drinks.IsTutorialProgress = tutorial;
            Drinks.CanPlayInstruction = !tutorial;
        }

        void UpdateDrinksEntered() {
            // Any arm position above 0 means the player has started pulling, which removes the
            // fader and the phrase.
            if (Drinks.ArmNormalizedPosition <= 0) {
                return;
            }
            CloseTutorialFader();
            ClosePhraseWindow();
            _state = TutorialCookingStates.DrinksWaitingForResult;
        }

        void UpdateDrinksWaitingForResult() {
            // Both checks run every frame. If both hold in the same frame, the drop-arm phrase and
            // PointOnDrinksDrop win because they are applied last. A water level at or below 0
            // sends the player back to pull again.
            if (Drinks.NormalizedWaterLevel <= 0) {
                TryOpeningPhrase(TutorialDialogs.DrinksNeedToPullHarder, false);
                _state = TutorialCookingStates.PointToDrinksNeedPullHarder;
            }

            if (Drinks.IsTutorialStopped) {
                TryOpeningPhrase(TutorialDialogs.DrinksDropArm, false);
                _state = TutorialCookingStates.PointOnDrinksDrop;
            }
        }

        void PointToDrinksNeedPullHarder() {
            if (_phraseWindow.State != WindowStates.Closed) {
                return;
            }
            _cookingStatistics.SendDrinksEvents("Tap");
            _cookingStatistics.SendDrinksEvents("Phase_stronger_bar");
            var fader = GetTutorialFaderModel(TutorialFaderFocusScales.DrinksArmKnob);
            fader.WorldToViewportPoint(Drinks.PositionKnob);
            // Focuses the knob again and returns to DrinksEntered, looping until water is poured.
            // The fader is a new one, because UpdateDrinksEntered closed the previous one.
            _state = TutorialCookingStates.DrinksEntered;
        }

        void PointOnDrinksDrop() {
            if (_phraseWindow.State != WindowStates.Closed) {
                return;
            }
            _cookingStatistics.SendDrinksEvents("Tap");
            _cookingStatistics.SendDrinksEvents("Phase_release_bar");
            // No fader in this step; only the phrase guides the release.
            _state = TutorialCookingStates.DrinksWaitingForDrop;
        }

        void UpdateDrinksWaitingForDrop() {
            // Waits for the arm to be let go, then returns it through TutorialSendArmBack.
            if (Drinks.IsArmPressed) {
                return;
            }
            CloseTutorialFader();
            ClosePhraseWindow();
            Drinks.TutorialSendArmBack();
            _state = TutorialCookingStates.DrinksWaitingCompleted;
        }

        void UpdateDrinksWaitingCompleted() {
            // Drinks are done. The machine's tutorial modes are turned off before the
            // cooked-ingredient prompt, whose callback then waits for the whole order to be ready.
            if (Drinks.CookedIngredients == null) {
                return;
            }

            SetDrinksTutorial(false);
            _cookingStatistics.SendDrinksEvents("Coffe_made");
            WaitForNextIngredientClicked(TutorialDialogs.DrinksCompleted, TutorialCookingStates.WaitingForMachine, OnRecipeIsCompleted);
        }

        void OnRecipeIsCompleted() {
            // Waits for the kitchen to reach OrderIsReady with the drinks machine still selected.
            // The statistics event below is sent when the wait starts, not when it ends.
            WaitForMachineInKitchen(MachineTypes.Machine1_Drinks,
                                    KitchenModelStates.OrderIsReady,
                                    TutorialCookingStates.PointOnGivingOrderToGuest,
                                    OnReturnedToKitchen);
            _cookingStatistics.SendDrinksEvents("Phase3_tap");
        }

        void OnReturnedToKitchen() {
            TryOpeningPhrase(TutorialDialogs.GiveOrderToGuest, false);
            // Clears the recipe restriction, so any recipe may be picked from here on.
            ResetKitchen();
        }

        void PointOnGivingOrderToGuest() {
            if (_phraseWindow.State != WindowStates.Closed) {
                return;
            }
            _kitchen.IsButtonBackAllowed = true;
            _cookingStatistics.SendDrinksEvents("Phase4_tap");
            var fader = GetTutorialFaderModel(TutorialFaderFocusScales.ProgressWindowGiveOrderButton);
            // CookedOrderWindow may still be null, and then the step repeats next frame.
            // GetTutorialFaderModel hands back the same open fader, so no second fader is created.
            if (CookedOrderWindow == null) {
                return;
            }
            fader.FocusWorldPosition.Value = CookedOrderWindow.GiveOrderButtonPosition;
            _state = TutorialCookingStates.WaitingForGivingOrderToGuest;
        }

        void UpdateWaitingForGivingOrderToGuest() {
            // Moves on once the kitchen order reports GivenToGuest.
            if (_kitchen.Order.State != OrderProgressState.GivenToGuest) {
                return;
            }
            _cookingStatistics.SendRewardsEvents("Food_complete_tap");
            ClosePhraseWindow();
            CloseTutorialFader();
            TryOpeningPhrase(TutorialDialogs.BeforeBubbleAwardClick, false);
            _state = TutorialCookingStates.PointOnAwardBubbleClicked;
        }
        
        void PointOnAwardBubbleClicked() {
            if (_phraseWindow.State != WindowStates.Closed) {
                return;
            }
            _cookingStatistics.SendRewardsEvents("Phase1_tap");
            var fader = GetTutorialFaderModel(TutorialFaderFocusScales.Guest);
            // Focuses on the guest so the player taps the award bubble;
            // UpdateWaitingForAwardBubleClicked watches for the guest's ShowingAward state.
            fader.WorldToViewportPoint(_guest.FocusPosition);
            _state = TutorialCookingStates.WaitingForAwardBubbleClicked;
        }
        
        void UpdateWaitingForAwardBubleClicked() {
            if (_guest.State != GuestStates.ShowingAward) {
                return;
            }
            _cookingStatistics.SendRewardsEvents("Bubble_tap");
            CloseTutorialFader();
            ClosePhraseWindow();
            TryOpeningPhrase(TutorialDialogs.OnAwardWindow, false);
            _inputModel.CanMoveCamera = true;
            // The guest's table is kept for the dirty-dish hint in the final step.
            _tableModel = _guest.Table;
            _state = TutorialCookingStates.WaitingForTakeAward;
        }
        
        void UpdateWaitingForTakeAward() {
            if (_guest.State != GuestStates.HidingAwardBubble) {
                return;
            }
            _cookingStatistics.SendRewardsEvents("Phase2_tap");
            _cookingStatistics.SendRewardsEvents("Reward_button_tap");
            ClosePhraseWindow();
            // Final state: the dialog asking the player to serve more guests runs while new guests
            // keep spawning.
            TryOpeningDialog(TutorialDialogs.TrySomeMoreYourself);
            _state = TutorialCookingStates.WaitingForAdditionalGuestsAwarded;
        }

        void UpdateWaitingForAdditionalGuestsAwarded() {
            // The tutorial guest counts as one of the awarded guests. With AdditionalGuestsCount =
            // 2, completion needs an awarded count of at least 3.
            if (_guestsModel.AwardedGuestsCount >= ConfigQuestAction.AdditionalGuestsCount + 1) {
                IsCompleted = true;
                _girlsController.DenyStates(null);
                return;
            }

            // One-time wrap-up after the dialog finishes. _guest is cleared at the end, so this
            // block runs once; the cat is sent to the entrance waypoint and the girl is released
            // from the plot.
            if (_guest != null && _currentDialog.IsCompleted) {
                IMoveableModel cat = _plotCharacterContainer.GetPlotCharacter(Characters.Kot);
                _cookingStatistics.SendRewardsEvents("Phase3_tap");
                if (cat == null) {
                    Debug.LogError("Can't find Cat!");
                }
                else {
                    WayPoint wayPoint = _wayPointsContainer.GetWayPoint(WaypointIds.Entrance);
                    cat.SetWayPoints(new[] {wayPoint});
                }
                _girlsController.UnplotGirl(Girls.Aloynka);
                _guest = null;
            }
            // The dirty-dish hint runs only in the cafe view, after the dialog, and until
            // CheckDirtyDishBubble clears _tableModel.
            if (_tableModel != null && _environmentContainer.ActiveEnvironmentType == Environments.Cafe
                                    && _currentDialog.IsCompleted) {
                CheckDirtyDishBubble();
            }
            
            // Any guest showing an order gets the take-order window without a decline button.
            IGuest guestShowingOrder = _guestsModel.GuestShowingOrder;
            if (guestShowingOrder != null) {
                var takeOrderWindow = _windowsContainer.GetWindow<TakeOrderWindowController>();
                if (takeOrderWindow != null) {
                    takeOrderWindow.Model.IsDeclineOrderButtonActive = false;
                }
            }

            // Spawns one guest for each change in the awarded count. The field starts at 0, so if
            // the count is 1 on entering this state, one guest spawns at once and 1 is recorded.
            if (_guestsModel.AwardedGuestsCount != _awarderGuestsCount) {
                _awarderGuestsCount = _guestsModel.AwardedGuestsCount;
                _guestsModel.SpawnGuestStandard();
            }
        }

        void CheckDirtyDishBubble() {
            if (_tableModel.State.Value == TableStates.Dirty) {
                // The hint shows only while exactly one window controller exists; any other count
                // waits for a later frame.
                int countWindowControllersExpected = 1;
                int actualCountWindowControllers = _windowsContainer.WindowControllers.Count();
                if (actualCountWindowControllers != countWindowControllersExpected) {
                    return;
                }
                // The first pass opens the phrase and locks the camera on the bubble;
                // _phraseWindow is null here because UpdateWaitingForTakeAward closed it. Once
                // that phrase is closed, each later frame keeps the fader on the bubble.
                if (_phraseWindow == null) {
                    TryOpeningPhrase(TutorialDialogs.OnFirstDirtyDish, false);
                    _movableCamera.LookAt(_tableModel.BubblePosition);
                    _inputModel.CanMoveCamera = false;
                }
                else if (_phraseWindow.State == WindowStates.Closed) {
                    _tutorialFader =
                        GetTutorialFaderModel(TutorialFaderFocusScales.DirtyDishFader);
                    _tutorialFader.WorldToViewportPoint(_tableModel.BubblePosition);
                }
            }
            else if (_tableModel.State.Value != TableStates.Occupied) {
                // A table that is neither dirty nor occupied ends the hint: the fader and phrase
                // close, the camera unlocks and the table is forgotten. While the table is
                // occupied, nothing changes.
                CloseTutorialFader();
                ClosePhraseWindow();
                _inputModel.CanMoveCamera = true;
                _tableModel = null;
            }
        }

        void UpdateWaitingForMachine() {
            // This wait is set up by WaitForMachineInKitchen. The state is switched before the
            // callback, so the callback can open the phrase the next step waits on, or start
            // another wait.
            if (_kitchen.SelectedMachine != _machineTypeWaiting
                || _kitchen.State != _kitchenStateWaiting) {
                return;
            }
            _state = _nextState;
            if (_onEnterNextState != null) {
                _onEnterNextState();
            }
        }
        
        void UpdateWaitingForNextIngredientClick() {
            // This wait is set up by PointOnMachineTutorialPass and ends when the cooked-recipe
            // window reports Closed.
            if (_cookedRecipeWindow.State != WindowStates.Closed) {
                return;
            }
            _cookedRecipeWindow = null;
            CloseTutorialFader();
            ClosePhraseWindow();
            _state = _nextState;
            if (_onEnterNextState != null) {
                _onEnterNextState();
            }
        }

        void WaitForMachineInKitchen(MachineTypes machineType, KitchenModelStates kitchenModelState,
                                     TutorialCookingStates nextState, Action onNext) {
            // Only stores the target; nothing is checked until UpdateWaitingForMachine runs on a
            // later Update.
            _nextState = nextState;
            _machineTypeWaiting = machineType;
            _kitchenStateWaiting = kitchenModelState;
            _onEnterNextState = onNext;
            _state = TutorialCookingStates.WaitingForMachine;
        }

        void WaitForNextIngredientClicked(TutorialDialogs dialog, TutorialCookingStates nextState, Action onNext) {
            // A three-step flow: the phrase, then PointOnMachineTutorialPass points at the accept
            // button, then UpdateWaitingForNextIngredientClick waits for the window to close
            // before applying nextState and onNext.
            TryOpeningPhrase(dialog, false);
            _nextState = nextState;
            _onEnterNextState = onNext;
            _state = TutorialCookingStates.PointOnMachineTutorialPass;
        }

        void PointOnMachineTutorialPass() {
            if (_phraseWindow.State != WindowStates.Closed) {
                return;
            }
            // The window is looked up only after the phrase closes; its model is kept so
            // UpdateWaitingForNextIngredientClick can poll its state.
            var window = _windowsContainer.GetWindow<CookedRecipeWindowController>();
            _cookedRecipeWindow= window.Model;
            var fader = GetTutorialFaderModel(TutorialFaderFocusScales.CookedIngredientAcceptButton);
            fader.FocusWorldPosition.Value = _cookedRecipeWindow.PositionAcceptButton;
            _state = TutorialCookingStates.WaitingForNextIngredientClick;
        }
        void TryOpeningPhrase(TutorialDialogs dialogType, bool canClickThrough) {
            // Shows one configured phrase. An empty setting opens nothing and leaves _phraseWindow
            // as it was.
            DialogSetting setting = ConfigQuestAction.GetDialog(dialogType);
            if (setting.IsEmpty) {
                return;
            }
            _phraseWindow = _dialogWindowsSpawner.CreateDialogWindow(new List<DialogSetting>{setting}, canClickThrough);
        }
        void TryOpeningDialog(TutorialDialogs dialogType) {
            // Replaces _currentDialog with a new quest action built from config and starts it at
            // once.
            ConfigQuestActionDialog configDialog = ConfigQuestAction.GetConfigDialogAction(dialogType);
            _currentDialog = _questActionFactory.Create(configDialog);
            _currentDialog.Start();
        }

        TutorialFaderWindowModel GetTutorialFaderModel(TutorialFaderFocusScales type) {
            // Reuses the current fader unless there is none or its state is past Opened. It then
            // applies the configured scale and finger flag; callers set the focus position
            // afterwards, so repeated calls retarget the same window.
            if (_tutorialFader == null || _tutorialFader.State > WindowStates.Opened) {
                _tutorialFader = _windowsSpawner
                    .Create<TutorialFaderWindowController>(WindowPrefabNames.TutorialFader,
                                                            WindowRoots.TutorialFader).Model;
            }
            TutorialFocusSetting setting = ConfigQuestAction.GetTutorialFocusSetting(type);
            _tutorialFader.FocusScale.Value = setting.Scale;
            _tutorialFader.ShowFinger = setting.ShowFinger;
            return _tutorialFader;
        }
        void ClosePhraseWindow() {
            // Safe to call when no phrase is open; nulling the field lets later steps tell whether
            // a phrase exists.
            if (_phraseWindow == null) {
                return;
            }
            _phraseWindow.Close();
            _phraseWindow = null;
        }

        void CloseTutorialFader() {
            // Nulling the field makes the next GetTutorialFaderModel call spawn a fresh fader.
            if (_tutorialFader == null) {
                return;
            }
            _tutorialFader.Close();
            _tutorialFader = null;
        }

        void ResetKitchen() {
            _kitchen.TutorialAllowedRecipe = RecipeId.None;
        }
    }
}
