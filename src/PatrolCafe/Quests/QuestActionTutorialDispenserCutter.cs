/*
 * Runs a two-part kitchen tutorial, one part for the fruit cutter and one for the dispenser, as a
 * per-frame state machine driven by Update and LateUpdate. The machine selected in the kitchen
 * decides which part advances on a given frame, but both parts share the single _state field. Each
 * part sets _state back to WaitForMachineInKithcen when it finishes, so the other part starts from
 * its own first step. Every step opens a dialog quest action and waits for it to complete, then
 * points a fader window at a world position and waits on a machine flag, a timer or the kitchen
 * state. The action completes once both parts have set their completion flags.
 */
using System;
using PatrolCafe.Config.Quests;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines.Dispenser;
using PatrolCafe.Machines.FruitCutter;
using PatrolCafe.Statistics;
using PatrolCafe.Ui;

namespace PatrolCafe.Quests
{
    /// <summary>
    /// Config supplies the dialog action for each TutorialDialogs value, the focus setting for each
    /// fader type, and the durations and drag used by the dispenser steps.
    /// </summary>
    public class QuestActionTutorialDispenserCutter : BaseQuestAction<ConfigQuestActionTutorialDispenserCutter>
    {
        #region Constructor
        public QuestActionTutorialDispenserCutter(
            BaseConfigQuestAction configQuestAction,
            WindowsSpawner windowsSpawner,
            IKitchenModel kitchen,
            Time.ITimeProvider timeProvider,
            QuestActionFactory questActionFactory,
            DispenserModel dispenserModel,
            FruitCutterModel fruitcutterModel,
            TutorialMachinesStatisticsEventHandler tutorialMachinesStatistics
            ) : base(configQuestAction)
        {
            _tutorialMachinesStatistics = tutorialMachinesStatistics;
            _windowsSpawner = windowsSpawner;
            _kitchen = kitchen;
            _timeProvider = timeProvider;
            _questActionFactory = questActionFactory;
            _dispenserModel = dispenserModel;
            _fruitcutterModel = fruitcutterModel;
        }
        #endregion

        #region Fields
        private readonly WindowsSpawner _windowsSpawner;
        private readonly IKitchenModel _kitchen;
        private readonly Time.ITimeProvider _timeProvider;
        private readonly QuestActionFactory _questActionFactory;
        private readonly DispenserModel _dispenserModel;
        private readonly FruitCutterModel _fruitcutterModel;
        private readonly TutorialMachinesStatisticsEventHandler _tutorialMachinesStatistics;
        
        /// <summary>
        /// Holds the fader window currently shown, or null. Clearing it through CloseTutorialFader
        /// lets the next step create a new one. Calling Close on it directly keeps the reference,
        /// so the step's create-if-null branch does not run again.
        /// </summary>
        private TutorialFaderWindowModel _tutorialFader;

        /// <summary>
        /// Records when the current dispenser fader appeared; the elapsed time is compared in
        /// seconds with the config durations.
        /// </summary>
        private DateTime _faderStartTime;
        /// <summary>
        /// Both machine parts share this state; Start sets the first step.
        /// </summary>
        private DispenserCutterTutorialStates _state;
        private Cafe.Guests.IGuest _guest;
        private MachineTypes _machineTypeWaiting;
        /// <summary>
        /// Holds the dialog quest action of the current step. Null means the step has not opened
        /// its dialog yet, so each step's null check opens it. After CloseDialogWindow, the same
        /// check lets the next step open its own dialog.
        /// </summary>
        private IQuestAction _currentDialog;

        private bool _isDispenserFirst;
        private bool _isDispenserCompleted;
        private bool _isFruitcutterCompleted;
        /// <summary>
        /// Set in LateUpdate when a cut starts while the first-slice dialog state is active; it
        /// triggers the one-time dialog after the first cut.
        /// </summary>
        private bool _isFirstSlice;
        #endregion

        #region Properties
        public override bool IsCompleted { get; protected set; }
        #endregion

        #region Controller
        public override void Start()
        {
            _state = DispenserCutterTutorialStates.WaitForMachineInKithcen;
        }

        public override void Update()
        {
            // The dialog is ticked before the completion check, so it keeps running on every
            // frame, including the frame that finishes a step.
            ActionsUpdate();

            // After both parts finish, this runs every frame: it sets IsCompleted and clears the
            // recipe restriction before any machine step can run.
            if (_isDispenserCompleted && _isFruitcutterCompleted)
            {
                IsCompleted = true;
                ResetKitchen();
                return;
            }
            // Only the selected machine's steps run, so a part pauses at its current step while
            // another machine is open.
            switch (_kitchen.SelectedMachine)
            {
                case MachineTypes.Machine3_FruitCutter:
                    UpdateFruitcutterTutorial();
                    break;

                case MachineTypes.Machine4_Dispenser:
                    UpdateDispenserTutorial();
                    break;
            }
        }

        public override void LateUpdate()
        {
            ActionsLateUpdate();
            // Only the fruit cutter has late-update work; it reacts to cut starts reported by the
            // machine model.
            switch (_kitchen.SelectedMachine)
            {
                case MachineTypes.Machine3_FruitCutter:
                    LateUpdateFruitcutterTutorial();
                    break;
                default:
                    break;
            }
        }

        #region Fruitcutter Update
        private void UpdateFruitcutterTutorial()
        {
            // A finished part is skipped even though _state has returned to the shared first step.
            if (_isFruitcutterCompleted) return;
            switch (_state)
            {
                case DispenserCutterTutorialStates.WaitForMachineInKithcen:
                    UpdateWaitForFruitcutterInKitchen();
                    break;
                case DispenserCutterTutorialStates.WaitForFruitcutterStart:
                    UpdateWaitForFruitcutterStart();
                    break;
                case DispenserCutterTutorialStates.WaitForFruitcutterSlicing:
                case DispenserCutterTutorialStates.WaitForFruitcutterFirstSliceDialog:
                    UpdateWaitForFruitcutterSlicing();
                    break;
            }
        }

        private void LateUpdateFruitcutterTutorial()
        {
            if (_isFruitcutterCompleted) return;
            switch (_state)
            {
                case DispenserCutterTutorialStates.WaitForFruitcutterFirstSliceDialog:
                case DispenserCutterTutorialStates.WaitForFruitcutterSlicing:
                    LateUpdateWaitForFruitcutterSlicing();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// The first call locks the back button, withholds the instruction, defers the machine
        /// start and opens the intro dialog. Later calls keep the dialog reference, so the dialog
        /// is not reopened.
        /// </summary>
        private void UpdateWaitForFruitcutterInKitchen()
        {
            if (_currentDialog == null)
            {
                _kitchen.IsButtonBackAllowed = false;
                _fruitcutterModel.CanPlayInstruction = false;
                _fruitcutterModel.SetDeferredStart();
                TryOpeningDialog(TutorialDialogs.FruitcutterStartingInKitchen);
                return;
            }
            if (!_currentDialog.IsCompleted) return;
            // Once the kitchen leaves Idle, an open fader is closed on one frame. The step
            // advances on a later frame, and only if the kitchen is then PlayingMachine.
            if (_kitchen.State != KitchenModelStates.Idle)
            {
                if (_tutorialFader != null)
                {
                    CloseTutorialFader();
                }
                else if (_kitchen.State == KitchenModelStates.PlayingMachine)
                {
                    _state = DispenserCutterTutorialStates.WaitForFruitcutterStart;
                    CloseDialogWindow();
                }
                return;
            }
            // While the kitchen is Idle, one fader marks the machine's table spot and the kitchen
            // is limited to the selected recipe; ResetKitchen later clears that limit.
            if (_tutorialFader != null) return;
            _tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.MachineOnTable);
            _tutorialFader.WorldToViewportPoint(_kitchen.GetKitchenPlacePosition(KitchenPlaceTypes.MachineOnTable));

            _kitchen.TutorialAllowedRecipe = _kitchen.SelectedRecipe;
        }

        private void UpdateWaitForFruitcutterStart()
        {
            if (_currentDialog == null)
            {
                // There is no return after opening, so a dialog that completes at once is handled
                // on this same frame.
                TryOpeningDialog(TutorialDialogs.FruitcutterStarting);
            }
            if (!_currentDialog.IsCompleted) return;
            CloseDialogWindow();

            // The machine start was deferred in the kitchen step; it is triggered here only after
            // the starting dialog is done.
            _fruitcutterModel.PlayStartingAnimation();
            _state = DispenserCutterTutorialStates.WaitForFruitcutterFirstSliceDialog;
        }

        private void UpdateWaitForFruitcutterSlicing()
        {
            // The slice check runs first. The part ends when the kitchen leaves PlayingMachine,
            // however many slices were cut.
            UpdateWaitForFruitcutterSlice();
            if (_kitchen.State != KitchenModelStates.PlayingMachine)
            {
                // Ending the part sends the complete event, restores the back button and the
                // instruction, and returns _state to the shared first step for the dispenser part.
                ResetKitchen();
                _state = DispenserCutterTutorialStates.WaitForMachineInKithcen;
                _tutorialMachinesStatistics.SendCompleteEvent(MachineTypes.Machine3_FruitCutter);
                _isFruitcutterCompleted = true;

                _fruitcutterModel.CanPlayInstruction = true;
                _kitchen.IsButtonBackAllowed = true;
            }
        }

        private void LateUpdateWaitForFruitcutterSlicing()
        {
            LateUpdateWaitForFruitcutterSlice();
            // This acts only after the first cut, and only once the laser has finished cutting.
            // The laser is then held and a follow-up dialog opens. Completing that dialog restarts
            // the laser and moves to the plain slicing state, so this does not repeat.
            if (!_isFirstSlice) return;
            if (_fruitcutterModel.IsLaserCutting) return;
            if (_currentDialog == null)
            {
                _fruitcutterModel.StopLaser();
                TryOpeningDialog(TutorialDialogs.FruitcutterAfterFader);
                return;
            }
            if (_currentDialog == null || !_currentDialog.IsCompleted) return;
            _fruitcutterModel.StartLaser();
            CloseDialogWindow();
            _isFirstSlice = false;
            _state = DispenserCutterTutorialStates.WaitForFruitcutterSlicing;
        }

        private void UpdateWaitForFruitcutterSlice()
        {
            // Runs in both slicing states. When the laser reaches its mark it is stopped. Once no
            // cut is in progress, a dialog opens. After the dialog completes, one fader points at
            // the cutter button and a tap event is sent.
            if (!_fruitcutterModel.GetIsLaserOnMark()) return;
            _fruitcutterModel.StopLaser();
            if (_fruitcutterModel.IsLaserCutting) return;
            if (_currentDialog == null)
            {
                TryOpeningDialog(TutorialDialogs.FruitcutterBeforeFader);
                return;
            }
            if (!_currentDialog.IsCompleted) return;
            if (_tutorialFader != null) return;
            _tutorialMachinesStatistics.SendTapEvent(MachineTypes.Machine3_FruitCutter);

            _tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.UnlockMark);
            _tutorialFader.WorldToViewportPoint(_fruitcutterModel.BtnPosition);
        }

        private void LateUpdateWaitForFruitcutterSlice()
        {
            // A cut that has started ends the prompt: the fader is closed and the dialog reference
            // dropped, so the next mark opens a new dialog. _isFirstSlice is true only if the cut
            // began during WaitForFruitcutterFirstSliceDialog.
            if (!_fruitcutterModel.IsLaserStartCutting) return;
            _isFirstSlice = _state == DispenserCutterTutorialStates.WaitForFruitcutterFirstSliceDialog;
            CloseTutorialFader();
            CloseDialogWindow();
        }
        #endregion

        #region Dispender Update
        private void UpdateDispenserTutorial()
        {
            if (_isDispenserCompleted) return;
            switch (_state)
            {
                case DispenserCutterTutorialStates.WaitForMachineInKithcen:
                    UpdateWaitForDispenserInKitchen();
                    break;

                case DispenserCutterTutorialStates.WaitForDispenserStart:
                    UpdateWaitForDispenserStart();
                    break;

                case DispenserCutterTutorialStates.WaitForDispenserDropIngredient:
                    UpdateAfterDispenserCatcherFader();
                    break;

                case DispenserCutterTutorialStates.WaitForDispenserProgressFader:
                    UpdateDispenserIndicatorFader();
                    break;

                case DispenserCutterTutorialStates.WaitForDispenserCompleteCooking:
                    UpdateWaitForDispenserCompleteCooking();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Follows the same pattern as the fruit cutter kitchen step, but also blocks ingredient
        /// drops. The _faderStartTime set here is overwritten when the catcher fader is shown.
        /// </summary>
        private void UpdateWaitForDispenserInKitchen()
        {
            if (_currentDialog == null)
            {
                _kitchen.IsButtonBackAllowed = false;
                _dispenserModel.CanPlayInstruction = false;
                _dispenserModel.CanDropIngredients = false;
                TryOpeningDialog(TutorialDialogs.DispenserStartingInKitchen);
                return;
            }
            if (!_currentDialog.IsCompleted) return;
            if (_kitchen.State != KitchenModelStates.Idle)
            {
                if (_tutorialFader != null)
                {
                    CloseTutorialFader();
                }
                else if (_kitchen.State == KitchenModelStates.PlayingMachine)
                {
                    _state = DispenserCutterTutorialStates.WaitForDispenserStart;
                    CloseDialogWindow();
                }
                return;
            }
            if (_tutorialFader != null) return;
            _tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.MachineOnTable);
            _tutorialFader.WorldToViewportPoint(_kitchen.GetKitchenPlacePosition(KitchenPlaceTypes.MachineOnTable));

            _kitchen.TutorialAllowedRecipe = _kitchen.SelectedRecipe;

            _faderStartTime = _timeProvider.Now;
        }

        private void UpdateWaitForDispenserStart()
        {
            if (_currentDialog == null)
            {
                TryOpeningDialog(TutorialDialogs.DispenserStarting);
            }
            if (!_currentDialog.IsCompleted) return;
            // After the dialog, a fader on the catcher stays for FaderCatcherDuration seconds.
            // With a duration of 3, for example, the step advances on the first frame at least 3
            // seconds after the fader appeared.
            if (_tutorialFader != null
                && _timeProvider.Now.Subtract(_faderStartTime).TotalSeconds >= ConfigQuestAction.FaderCatcherDuration)
            {
                CloseTutorialFader();
                CloseDialogWindow();
                _state = DispenserCutterTutorialStates.WaitForDispenserDropIngredient;
                return;
            }
            if (_tutorialFader != null) return;
            _tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.DispenserCatcher);
            _tutorialFader.WorldToViewportPoint(_dispenserModel.CatcherPosition);
            _faderStartTime = _timeProvider.Now;
        }

        private void UpdateAfterDispenserCatcherFader()
        {
            if (_currentDialog == null)
            {
                TryOpeningDialog(TutorialDialogs.DispenserDropIngredient);
            }
            if (!_currentDialog.IsCompleted) return;
            // Read once so that every check in this frame sees the same value.
            var isAnyIngredientDroped = _dispenserModel.IsAnyIngredientsDroped;
            // Before any fader exists, if nothing is dropped and no drop has been initialized, one
            // target ingredient is dropped and the frame ends.
            if (_tutorialFader == null && !_dispenserModel.IsIngredientDropInitialized && !isAnyIngredientDroped)
            {
                _dispenserModel.DropTargetIngredient();
                return;
            }
            // When the first ingredient appears, a fader follows it and the model's AdditionalDrag
            // is set from config until FaderIngredientDuration passes.
            if (_tutorialFader == null)
            {
                if (!isAnyIngredientDroped)
                {
                    return;
                }
                _tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.DispenserIngredient);
                _faderStartTime = _timeProvider.Now;
                _dispenserModel.AdditionalDrag = ConfigQuestAction.AdditionalDrag;
            }
            _tutorialFader.WorldToViewportPoint(_dispenserModel.FirstDropedIngredientPosition);
            // After the duration, the drag is reset and the window closed. The reference is kept,
            // so the fader is not recreated while an ingredient is still dropped.
            if (_timeProvider.Now.Subtract(_faderStartTime).TotalSeconds >= ConfigQuestAction.FaderIngredientDuration)
            {
                _dispenserModel.AdditionalDrag = 0f;
                _tutorialFader.Close();
            }
            // This is reached with no dropped ingredient only after a fader existed. Nonzero
            // Progress counts as a catch: it sends the tap and correct-catch events and moves to
            // the next step. With zero Progress the state is unchanged, so the next frame reopens
            // the drop dialog.
            if (!isAnyIngredientDroped)
            {
                CloseDialogWindow();
                CloseTutorialFader();
                if (_dispenserModel.Progress != 0f)
                {
                    _tutorialMachinesStatistics.SendTapEvent(MachineTypes.Machine4_Dispenser);
                    _tutorialMachinesStatistics.SendCorrectCatchEvent(MachineTypes.Machine4_Dispenser);
                    _state = DispenserCutterTutorialStates.WaitForDispenserProgressFader;
                }
            }
            
        }

        /// <summary>
        /// Shows the dialog, then a fader on the progress indicator for FaderIndicatorDuration
        /// seconds. After that the drag is cleared again and the final step begins.
        /// </summary>
        private void UpdateDispenserIndicatorFader()
        {
            if (_currentDialog == null)
            {
                TryOpeningDialog(TutorialDialogs.DispenserFirstIngredientCought);
            }
            if (!_currentDialog.IsCompleted) return;

            if (_tutorialFader == null)
            {
                _tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.DispenserIndicator);
                _faderStartTime = _timeProvider.Now;
                _tutorialFader.WorldToViewportPoint(_dispenserModel.IndicatorPosition);
            }
            if (_timeProvider.Now.Subtract(_faderStartTime).TotalSeconds < ConfigQuestAction.FaderIndicatorDuration) return;
            _dispenserModel.AdditionalDrag = 0f;
            CloseDialogWindow();
            CloseTutorialFader();
            _state = DispenserCutterTutorialStates.WaitForDispenserCompleteCooking;
        }

        private void UpdateWaitForDispenserCompleteCooking()
        {
            if (_currentDialog == null)
            {
                TryOpeningDialog(TutorialDialogs.DispenserAfterIndicator);
            }
            if (!_currentDialog.IsCompleted) return;

            // Drops and instructions are re-enabled as soon as the dialog completes; the part ends
            // when the kitchen leaves PlayingMachine.
            _dispenserModel.CanDropIngredients = true;
            _dispenserModel.CanPlayInstruction = true;
            if (_kitchen.State == KitchenModelStates.PlayingMachine) return;
            // Sets the flag that Update checks and returns _state to the shared first step for the
            // fruit cutter part.
            _isDispenserCompleted = true;
            CloseDialogWindow();
            _kitchen.IsButtonBackAllowed = true;
            _state = DispenserCutterTutorialStates.WaitForMachineInKithcen;
            _tutorialMachinesStatistics.SendCompleteEvent(MachineTypes.Machine4_Dispenser);
        }
        #endregion

        /// <summary>
        /// Replaces _currentDialog with a new, started action for the configured dialog; any
        /// previous reference is just overwritten.
        /// </summary>
        private void TryOpeningDialog(TutorialDialogs dialogType)
        {
            var configAction = ConfigQuestAction.GetConfigDialogAction(dialogType);
            _currentDialog = _questActionFactory.Create(configAction);
            _currentDialog.Start();
        }

        private TutorialFaderWindowModel GetTutorialFaderModel(TutorialFaderFocusScales type)
        {
            // The existing fader window is reused unless its state has gone past
            // Closing (it is closed); then a new window is spawned. The focus scale and finger
            // are reapplied for the requested type either way.
            if (_tutorialFader == null || _tutorialFader.State > WindowStates.Closing)
            {
                _tutorialFader = _windowsSpawner
                    .Create<TutorialFaderWindowController>(WindowPrefabNames.TutorialFader, WindowRoots.TutorialFader)
                    .Model;
            }
            var focusSetting = ConfigQuestAction.GetTutorialFocusSetting(type);
            _tutorialFader.FocusScale.Value = focusSetting.Scale;
            _tutorialFader.ShowFinger = focusSetting.ShowFinger;
            return _tutorialFader;
        }

        /// <summary>
        /// Only drops the reference; the next step's null check then opens its own dialog.
        /// </summary>
        private void CloseDialogWindow()
        {
            _currentDialog = null;
        }

        /// <summary>
        /// Does nothing when no fader is shown; otherwise it closes the fader and clears the field
        /// so a new one can be created.
        /// </summary>
        private void CloseTutorialFader()
        {
            if (_tutorialFader == null)
            {
                return;
            }
            _tutorialFader.Close();
            _tutorialFader = null;
        }
        #endregion

        #region Actions

        /// <summary>
        /// Forwards the frame tick to the open dialog, if there is one.
        /// </summary>
        private void ActionsUpdate()
        {
            if (_currentDialog != null)
            {
                _currentDialog.Update();
            }
        }

        private void ActionsLateUpdate()
        {
            if (_currentDialog != null)
            {
                _currentDialog.LateUpdate();
            }
        }

        /// <summary>
        /// Removes the recipe restriction that a kitchen step set when it showed its fader.
        /// </summary>
        private void ResetKitchen()
        {
            _kitchen.TutorialAllowedRecipe = Config.RecipeId.None;
        }
        #endregion
    }
}
