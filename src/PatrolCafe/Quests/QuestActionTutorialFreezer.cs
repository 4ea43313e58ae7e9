/*
 * Guides the player through the freezer machine as a per-frame state machine. Each Update ticks
 * the open dialog, then runs the handler for _state until IsCompleted is set. The steps run from
 * the kitchen intro through a blinking indicator and faders on the target ingredient and the
 * button to a timed fader on the progress bar. A dialog quest action, a machine flag, a timer or
 * the kitchen state gates each step. Dialogs are built from config through QuestActionFactory and
 * fader windows come from WindowsSpawner. The action ends once the player leaves the machine after
 * the last dialog.
 */
using System;
using PatrolCafe.Config.Quests;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines.Freezer;
using PatrolCafe.Statistics;
using PatrolCafe.Ui;

namespace PatrolCafe.Quests
{
    public class QuestActionTutorialFreezer : BaseQuestAction<ConfigQuestActionTutorialFreezer>
    {
        #region Constructor
        public QuestActionTutorialFreezer(
            BaseConfigQuestAction configQuestAction,
            WindowsSpawner windowsSpawner,
            IKitchenModel kitchen,
            Time.ITimeProvider timeProvider,
            QuestActionFactory questActionFactory,
            FreezerModel freezerModel,
            TutorialMachinesStatisticsEventHandler tutorialMachinesStatistics
            ) : base(configQuestAction)
        {
            _tutorialMachinesStatistics = tutorialMachinesStatistics;
            _windowsSpawner = windowsSpawner;
            _kitchen = kitchen;
            _timeProvider = timeProvider;
            _questActionFactory = questActionFactory;
            _freezerModel = freezerModel;
            
        }
        #endregion

        #region Fields
        private readonly WindowsSpawner _windowsSpawner;
        private readonly QuestActionFactory _questActionFactory;
        private readonly FreezerModel _freezerModel;
        private readonly IKitchenModel _kitchen;
        private readonly Time.ITimeProvider _timeProvider;
        private readonly TutorialMachinesStatisticsEventHandler _tutorialMachinesStatistics;

        private TutorialFaderWindowModel _tutorialFader;
        /// <summary>
        /// Marks the start of the current timed wait. It starts at default(DateTime), so the first
        /// indicator toggle in WaitForStart happens at once.
        /// </summary>
        private DateTime _timerStartTime;
        private IQuestAction _currentDialog;
        private TutorialFreezerStates _state;
        /// <summary>
        /// Counts indicator toggles done so far; it is not a time.
        /// </summary>
        private int _blinkTime;
        #endregion

        #region Properties
        public override bool IsCompleted { get; protected set; }
        #endregion

        #region Controller
        public override void Start()
        {
            _state = TutorialFreezerStates.WaitInKitchen;
        }

        public override void Update()
        {
            ActionsUpdate();
            // Once the action is complete, only the dialog tick still runs.
            if (IsCompleted)
            {
                return;
            }

            switch (_state)
            {
                case TutorialFreezerStates.WaitInKitchen:
                    UpdateWaitInKitchen();
                    break;

                case TutorialFreezerStates.WaitForStart:
                    UpdateWaitForStart();
                    break;

                case TutorialFreezerStates.WaitForIngredient:
                    UpdateWaitForIngredient();
                    break;

                case TutorialFreezerStates.WaitForButtonClicked:
                    UpdateWaitForButtonClicked();
                    break;

                case TutorialFreezerStates.WaitForIndicator:
                    UpdateWaitForIndicator();
                    break;

                case TutorialFreezerStates.WaitForCompleted:
                    UpdateWaitForCompleted();
                    break;

            }
        }

        public override void LateUpdate()
        {
            ActionsLateUpdate();
        }


        private void UpdateWaitInKitchen()
        {
            // Nothing happens until the freezer is the selected machine.
            if (_kitchen.SelectedMachine != MachineTypes.Machine5_Freezer)
            {
                return;
            }
            if (_currentDialog == null)
            {
                // The first call locks the back button, withholds the instruction, defers the
                // start, disables the machine button and opens the intro dialog.
                _kitchen.IsButtonBackAllowed = false;
                _freezerModel.CanPlayInstruction = false;
                _freezerModel.SetDeferredStart();
                _freezerModel.IsButtonActive = false;
                TryOpeningDialog(TutorialDialogs.FreezerStartInKitchen);
                return;
            }
            if (!_currentDialog.IsCompleted) return;
            // Leaving Idle first closes the fader. The step advances on a later frame, and only if
            // the kitchen is then PlayingMachine.
            if (_kitchen.State != KitchenModelStates.Idle)
            {
                if (_tutorialFader != null)
                {
                    CloseTutorialFader();
                }
                else if (_kitchen.State == KitchenModelStates.PlayingMachine)
                {
                    _state = TutorialFreezerStates.WaitForStart;
                    CloseDialogWindow();
                }
                return;
            }
            // While the kitchen is Idle, one fader marks the machine on the table and the kitchen
            // is limited to the selected recipe.
            if (_tutorialFader != null) return;
            _tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.MachineOnTable);
            _tutorialFader.WorldToViewportPoint(_kitchen.GetKitchenPlacePosition(KitchenPlaceTypes.MachineOnTable));

            _kitchen.TutorialAllowedRecipe = _kitchen.SelectedRecipe;
        }

        private void UpdateWaitForStart()
        {
            if (_currentDialog == null)
            {
                // Rolling starts together with the dialog, and only once, because the dialog
                // reference stays set until this step ends.
                _freezerModel.StartRolling();
                TryOpeningDialog(TutorialDialogs.FreezerStarting);
            }
            if (!_currentDialog.IsCompleted) return;
            // Each toggle counts once, so BlinkTimes blinks take twice as many toggles. With
            // BlinkTimes 3, for example, the step ends after 6 toggles, BlinkInterval seconds
            // apart, and the indicator is left as it was before the first toggle.
            if (_blinkTime >= ConfigQuestAction.BlinkTimes * 2)
            {
                CloseDialogWindow();
                // Ingredients start moving and a target is spawned only after the blinking; the
                // fader then tracks that target.
                _freezerModel.StartIngredientMoving();
                _freezerModel.SpawnTargetIngredient();
                _tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.UnlockButton);
                _tutorialFader.WorldToViewportPoint(_freezerModel.FirstTargetActiveIngredientPosition);
                _state = TutorialFreezerStates.WaitForIngredient;
                return;
            }
            if (_timeProvider.Now.Subtract(_timerStartTime).TotalSeconds < ConfigQuestAction.BlinkInterval)
            {
                return;
            }
            _blinkTime++;
            _timerStartTime = _timeProvider.Now;
            if (_freezerModel.IsIndicatorActive)
            {
                _freezerModel.TurnOffIndicator();
            }
            else
            {
                _freezerModel.TurnOnIndicator();
            }
        }

        private void UpdateWaitForIngredient()
        {
            // Until the target is under the claw, the fader is moved to it every frame.
            if (!_freezerModel.IsTargetIngredientUnderClaw)
            {
                _tutorialFader.WorldToViewportPoint(_freezerModel.FirstTargetActiveIngredientPosition);
                return;
            }
            // Once the target is under the claw, the fader closes, rolling and movement stop, and
            // a dialog opens. The button becomes active only after that dialog completes.
            if (_tutorialFader != null)
            {
                CloseTutorialFader();                
            }
            if (_currentDialog == null)
            {
                _freezerModel.StopRolling();
                _freezerModel.StopIngredientMoving();
                TryOpeningDialog(TutorialDialogs.FreezerAfterBtnFader);
            }
            if (!_currentDialog.IsCompleted) return;
            CloseDialogWindow();
            CloseTutorialFader();
            _freezerModel.IsButtonActive = true;
            _state = TutorialFreezerStates.WaitForButtonClicked;
        }

        private void UpdateWaitForButtonClicked()
        {
            // A fader marks the button until it is clicked. The click closes the window but keeps
            // the reference, so the fader is not recreated.
            if (_tutorialFader == null)
            {
                _tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.FreezerButton);
                _tutorialFader.WorldToViewportPoint(_freezerModel.ButtonPosition);
            }
            if (_freezerModel.IsClawButtonClicked)
            {
                _tutorialMachinesStatistics.SendTapEvent(MachineTypes.Machine5_Freezer);
                _tutorialFader.Close();
            }
            // The step waits for nonzero Progress, which counts as a correct catch, then clears
            // the dialog and fader and moves on.
            if (_freezerModel.Progress == 0f)
            {
                return;
            }
            _tutorialMachinesStatistics.SendCorrectCatchEvent(MachineTypes.Machine5_Freezer);
            _state = TutorialFreezerStates.WaitForIndicator;
            CloseDialogWindow();
            CloseTutorialFader();
        }

        private void UpdateWaitForIndicator()
        {
            // A fader on the progress bar stays for FaderIndicatorDuration seconds, then a dialog
            // opens. After the dialog completes, spawning, rolling and movement resume.
            if (_tutorialFader == null)
            {
                _tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.FreezerProgressBar);
                _tutorialFader.WorldToViewportPoint(_freezerModel.ProgressBarPosition);
                _timerStartTime = _timeProvider.Now;
            }
            if (_timeProvider.Now.Subtract(_timerStartTime).TotalSeconds < ConfigQuestAction.FaderIndicatorDuration) return;
            _tutorialFader.Close();
            if (_currentDialog == null)
            {
                TryOpeningDialog(TutorialDialogs.FreezerFirstIngredient);
            }
            if (!_currentDialog.IsCompleted) return;
            _state = TutorialFreezerStates.WaitForCompleted;
            _freezerModel.CanSpawnIngredient = true;
            _freezerModel.StartRolling();
            _freezerModel.StartIngredientMoving();
            CloseDialogWindow();
            CloseTutorialFader();
        }

        private void UpdateWaitForCompleted()
        {
            // Ends once the player leaves the machine: it sends the complete event, clears the
            // recipe restriction, and restores the back button and the instruction.
            if (_kitchen.State == KitchenModelStates.PlayingMachine) return;
            _tutorialMachinesStatistics.SendCompleteEvent(MachineTypes.Machine5_Freezer);
            ResetKitchen();
            _kitchen.IsButtonBackAllowed = true;
            _freezerModel.CanPlayInstruction = true;
            IsCompleted = true;
        }

        /// <summary>
        /// Overwrites _currentDialog with a started dialog action built from config.
        /// </summary>
        private void TryOpeningDialog(TutorialDialogs dialogType)
        {
            var configAction = ConfigQuestAction.GetConfigDialogAction(dialogType);
            _currentDialog = _questActionFactory.Create(configAction);
            _currentDialog.Start();
        }

        private TutorialFaderWindowModel GetTutorialFaderModel(TutorialFaderFocusScales type)
        {
            // An existing fader is reused unless its state is past Closing. The focus scale and
            // finger are then set for the requested type.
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
        /// Only clears the reference, so the next step opens its own dialog.
        /// </summary>
        private void CloseDialogWindow()
        {
            _currentDialog = null;
        }

        /// <summary>
        /// Does nothing without a fader; otherwise it closes the fader and clears the field so the
        /// next step can create one.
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
        /// Clears the recipe restriction set in the kitchen step.
        /// </summary>
        private void ResetKitchen()
        {
            _kitchen.TutorialAllowedRecipe = Config.RecipeId.None;
        }
        #endregion
    }
}
