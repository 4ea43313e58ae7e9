/*
 * Runs the mixer tutorial as a state machine that is polled every frame. Each Update first ticks
 * the active dialog action and then runs the handler for the current state. The steps are: wait
 * for the mixer, show a dialog, highlight each bowl, highlight the divider, drop an ingredient,
 * wait for a catch, highlight the progress indicator, then give control back. `_currentDialog` and
 * `_tutorialFader` are null between steps. Each handler creates them on its first tick and nulls
 * them before it changes `_state`, so the next handler starts fresh. Timed highlights compare
 * `_timerStartTime` with durations in seconds taken from config.
 */
using System;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines.Mixer;
using PatrolCafe.Statistics;
using PatrolCafe.Time;
using PatrolCafe.Ui;

namespace PatrolCafe.Quests
{
    public class QuestActionTutorialMixer : BaseQuestAction<ConfigQuestActionTutorialMixer>
    {
        private readonly WindowsSpawner _windowsSpawner;
        private readonly IKitchenModel _kitchen;
        private readonly ITimeProvider _timeProvider;
        private readonly QuestActionFactory _questActionFactory;
        private readonly MixerModel _mixerModel;
        private readonly TutorialMachinesStatisticsEventHandler _tutorialMachinesStatistics;
        /// <summary>
        /// Fader window that holds the current highlight. A null value tells a handler it must
        /// still open the highlight for its step.
        /// </summary>
        private TutorialFaderWindowModel _tutorialFader;

        /// <summary>
        /// When the current highlight started. It is compared with the config durations, which are
        /// in seconds.
        /// </summary>
        private DateTime _timerStartTime;
        private TutorialMixerStates _state;
        /// <summary>
        /// Dialog quest action of the current step. It is created by `TryOpeningDialog` and cleared
        /// by `CloseDialogWindow`, so each state handler opens its own dialog.
        /// </summary>
        private IQuestAction _currentDialog;
        /// <summary>
        /// Index of the next bowl to highlight in `BowlPositions`. It is incremented after each
        /// highlight, so with three bowls it reads 1, 2 and then 3; at 3 it equals Length and the
        /// bowl sequence ends.
        /// </summary>
        private int _bowlIndex;

        public QuestActionTutorialMixer(BaseConfigQuestAction configQuestAction, WindowsSpawner windowsSpawner,
            IKitchenModel kitchen, ITimeProvider timeProvider, QuestActionFactory questActionFactory,
            MixerModel mixerModel, TutorialMachinesStatisticsEventHandler tutorialMachinesStatistics) : base(configQuestAction)
        {
            _tutorialMachinesStatistics = tutorialMachinesStatistics;
            _windowsSpawner = windowsSpawner;
            _kitchen = kitchen;
            _timeProvider = timeProvider;
            _questActionFactory = questActionFactory;
            _mixerModel = mixerModel;
        }

        /// <summary>
        /// Set only in `WaitForComplete`.
        /// </summary>
        public override bool IsCompleted { get; protected set; }

        public override void Start()
        {
            // Start only sets the first state; dialogs and faders are created lazily from Update.
            _state = TutorialMixerStates.WaitForMixer;
        }

        public override void Update()
        {
            // Ticking the dialog before the state handler lets the handler see an `IsCompleted`
            // that was set during this same frame.
            ActionsUpdate();
            switch (_state)
            {
                case TutorialMixerStates.WaitForMixer:
                    WaitForMixer();
                    break;
                case TutorialMixerStates.WaitForBeforeDividerDialog:
                    WaitForBeforeDividerDialog();
                    break;    
                case TutorialMixerStates.WaitForDividerFader:
                    WaitForDividerFader();
                    break;
                case TutorialMixerStates.WaitForFirstCought:
                    WaitForFirstCought();
                    break;
                case TutorialMixerStates.WaitForComplete:
                    WaitForComplete();
                    break;
            }
        }

        public override void LateUpdate()
        {
            ActionsLateUpdate();
        }

        private void WaitForMixer()
        {
            // Nothing happens until the kitchen is playing the mixer machine. The check repeats
            // every frame until it passes.
            if (_kitchen.SelectedMachine != MachineTypes.Machine6_Mixer ||
                _kitchen.State != KitchenModelStates.PlayingMachine)
                return;
            if (_currentDialog == null)
            {
                // Back navigation, ingredient drops and instructions stay locked during the guided
                // part. Drops and instructions come back in `WaitForFirstCought`; the back button
                // comes back in `WaitForComplete`.
                _kitchen.IsButtonBackAllowed = false;
                _mixerModel.CanDropIngredients = false;
                _mixerModel.CanPlayInstruction = false;
                TryOpeningDialog(TutorialDialogs.MixerStarting);
            }
            if (!_currentDialog.IsCompleted) return;
            // `StartAnimation` is called on every frame until the model reports that the animation
            // has ended.
            if (!_mixerModel.IsStartAnimationEnded)
            {
                _mixerModel.StartAnimation();
                return;
            }
            if (_tutorialFader == null)
            {
                _tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.MixerBowl);
                _timerStartTime = _timeProvider.Now;
                _tutorialFader.WorldToViewportPoint(_mixerModel.BowlPositions[_bowlIndex++]);
            }
            // Each bowl stays highlighted for `FaderBowlDuration` seconds. For example, with 2
            // seconds and three bowls the bowl sequence lasts about 6 seconds.
            if (_timeProvider.Now.Subtract(_timerStartTime).TotalSeconds < ConfigQuestAction.FaderBowlDuration) return;
            // check for additional bowls
            if (_mixerModel.BowlPositions.Length > _bowlIndex)
            {
                _tutorialFader.WorldToViewportPoint(_mixerModel.BowlPositions[_bowlIndex++]);
                _timerStartTime = _timeProvider.Now;
                return;
            }
            CloseDialogWindow();
            CloseTutorialFader();
            // The tap event is sent once, when the state is left.
            _tutorialMachinesStatistics.SendTapEvent(MachineTypes.Machine6_Mixer);
            _state = TutorialMixerStates.WaitForBeforeDividerDialog;

        }

        private void WaitForBeforeDividerDialog()
        {
            if (_currentDialog == null)
            {
                TryOpeningDialog(TutorialDialogs.MixerBeforeDivider);
            }

            if (!_currentDialog.IsCompleted) return;
            CloseDialogWindow();
            _state = TutorialMixerStates.WaitForDividerFader;
        }

        private void WaitForDividerFader()
        {
            if (_tutorialFader == null)
            {
                _tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.MixerDivider);
                _timerStartTime = _timeProvider.Now;
                _tutorialFader.WorldToViewportPoint(_mixerModel.DividerPosition);
            }

            // The after-divider dialog opens only after the divider has been highlighted for
            // `FaderDividerDuration` seconds.
            if (_timeProvider.Now.Subtract(_timerStartTime).TotalSeconds < ConfigQuestAction.FaderDividerDuration) return;
            if (_currentDialog == null)
            {
                // The fader window is closed here but the field stays set. This keeps the
                // highlight block above from running again while the dialog is showing;
                // `CloseTutorialFader` nulls the field later.
                _tutorialFader.Close();
                TryOpeningDialog(TutorialDialogs.MixerAfterDivider);
            }
            if (!_currentDialog.IsCompleted) return;
            // The target ingredient is dropped only after the dialog is dismissed, so the player
            // gets a drop to catch in the next state.
            _mixerModel.DropTargetIngredient();
            CloseDialogWindow();
            CloseTutorialFader();
            _state = TutorialMixerStates.WaitForFirstCought;
        }

        private void WaitForFirstCought()
        {
            // With zero progress the tutorial waits while the drop falls. Once nothing is falling
            // any more it was a miss: the wrong-catch event is sent once and the tutorial goes back
            // to the before-divider dialog.
            if (_mixerModel.Progress == 0)
            {
                if (!_mixerModel.HasAnyIngredientsDroped)
                {
                    _state = TutorialMixerStates.WaitForBeforeDividerDialog;
                    _tutorialMachinesStatistics.SendWrongCathcEvent(MachineTypes.Machine6_Mixer);
                }

                return;
            }

            // The first frame with progress opens the indicator highlight, starts its timer and
            // returns.
            if (_tutorialFader == null)
            {
                _tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.MixerIndicator);
                _tutorialFader.WorldToViewportPoint(_mixerModel.ProgressIndicatorPosition);
                _timerStartTime = _timeProvider.Now;
                return;
            }
            
            // The indicator position is read again each frame so that the highlight follows it.
            _tutorialFader.WorldToViewportPoint(_mixerModel.ProgressIndicatorPosition);
            if (_timeProvider.Now.Subtract(_timerStartTime).TotalSeconds < ConfigQuestAction.FaderIndicatorDuration) return;
            _tutorialFader.WorldToViewportPoint(_mixerModel.ProgressIndicatorPosition);
            if (_currentDialog == null)
            {
                _tutorialFader.Close();
                TryOpeningDialog(TutorialDialogs.MixerAfterFirstCouth);
            }
            if (!_currentDialog.IsCompleted) return;
            _tutorialMachinesStatistics.SendCorrectCatchEvent(MachineTypes.Machine6_Mixer);
            _state = TutorialMixerStates.WaitForComplete;
            // From here on the mixer runs under normal controls until `WaitForComplete` sees it
            // inactive.
            _mixerModel.CanDropIngredients = true;
            _mixerModel.CanPlayInstruction = true;
            CloseDialogWindow();
            CloseTutorialFader();
        }

        private void WaitForComplete()
        {
            // Completion waits until the mixer model reports that it is not active.
            if(_mixerModel.IsActive) return;
            _tutorialMachinesStatistics.SendCompleteEvent(MachineTypes.Machine6_Mixer);
            _kitchen.IsButtonBackAllowed = true;
            IsCompleted = true;
            // Clears the tutorial recipe restriction by setting it to `RecipeId.None`.
            ResetKitchen();
        }

        private void TryOpeningDialog(TutorialDialogs dialogType)
        {
            // The dialog is itself a quest action, built by the factory from config and started at
            // once. It is then ticked by `ActionsUpdate` and `ActionsLateUpdate`.
            var action = ConfigQuestAction.GetConfigDialogAction(dialogType);
            _currentDialog = _questActionFactory.Create(action);
            _currentDialog.Start();
        }

        private TutorialFaderWindowModel GetTutorialFaderModel(TutorialFaderFocusScales type)
        {
            // An existing fader is reused while its state is not ordered after `Opened`. Otherwise
            // a new fader window is spawned in its place.
            if (_tutorialFader == null || _tutorialFader.State > WindowStates.Opened)
            {
                _tutorialFader = _windowsSpawner.Create<TutorialFaderWindowController>
                    (WindowPrefabNames.TutorialFader, WindowRoots.TutorialFader).Model;
            }
            // The config focus scale and finger visibility for the requested focus type are
            // applied even when the fader is reused.
            var scale = ConfigQuestAction.GetTutorialFocusSetting(type);

            _tutorialFader.FocusScale.Value = scale.Scale;
            _tutorialFader.ShowFinger = scale.ShowFinger;

            return _tutorialFader;
        }

        private void CloseDialogWindow()
        {
            // Only the reference is dropped. The dialog action stops being ticked because
            // `ActionsUpdate` skips null.
            _currentDialog = null;
        }

        private void CloseTutorialFader()
        {
            if (_tutorialFader == null) return;
            _tutorialFader.Close();
            _tutorialFader = null;
        }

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

        private void ResetKitchen()
        {
            _kitchen.TutorialAllowedRecipe = RecipeId.None;
        }
    }
}
