/*
 * Runs a tutorial state machine for taking a magic preorder in the cafe. The first Update opens a
 * dialog and moves to FaderOnMagicDish. After that dialog completes, a fader highlights the magic
 * recipe in the take-order window for FaderDuration seconds, or until the fader closes. A second
 * dialog then opens, ingredients are granted and the fader moves to the take-order button. The
 * action completes when the take-order window starts to close. Dialogs come from
 * QuestActionFactory and are driven from this action's Update and LateUpdate.
 */
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Statistics;
using PatrolCafe.Time;
using PatrolCafe.Ui;

namespace PatrolCafe.Quests
{
	public class QuestActionTutorialCharactersCafe : BaseQuestAction<ConfigQuestActionTutorialCharactersCafe>
	{
		private readonly ITimeProvider _timeProvider;
		private readonly QuestActionFactory _questActionFactory;
		private readonly WindowsSpawner _windowsSpawner;
		private readonly WindowsContainer _windowsContainer;
		private readonly MagicIngredientsProgress _magicIngredientProgress;
		private readonly TutorialMagicCookingStatisticsEventsHandler _magicCookingStatistics;

		/// <summary>
		/// Only three states are handled. Any other value makes Update throw.
		/// </summary>
		private CharactersTutorialStates _state;
		private TutorialFaderWindowModel _tutorialFader;
		private DialogWindowModel _dialogWindow;
		private TakeOrderWindowModel _takeOrderWindow;
		/// <summary>
		/// The fader duration is measured from this value, which is set while the recipe fader has
		/// not yet been created.
		/// </summary>
		private System.DateTime _timeStartedFader;
		/// <summary>
		/// Nested dialog action owned by this one. Every state after the first expects it to be set
		/// on entry.
		/// </summary>
		private IQuestAction _currentDialog;
		private int _awarderGuestsCount;
		private int _currentIngredientIndex;

		public QuestActionTutorialCharactersCafe(
			BaseConfigQuestAction configQuestAction,
			WindowsContainer windowsContainer,
			ITimeProvider timeProvider,
			WindowsSpawner windowsSpawner,
			QuestActionFactory questActionFactory,
			MagicIngredientsProgress magicIngredientProgress,
			TutorialMagicCookingStatisticsEventsHandler magicCookingStatistics)
			: base(configQuestAction)
		{
			_windowsContainer = windowsContainer;
			_timeProvider = timeProvider;
			_magicIngredientProgress = magicIngredientProgress;
			_windowsSpawner = windowsSpawner;
			_questActionFactory = questActionFactory;
			_magicCookingStatistics = magicCookingStatistics;
		}

		public override bool IsCompleted { get; protected set; }

		public override void Start()
		{
			_magicCookingStatistics.SendPreorderEvent("Start");

			_state = CharactersTutorialStates.WaitingEnterKitchen;
		}

		public override void Update()
		{
			if(IsCompleted)
				return;

			ActionsUpdate();

			switch (_state)
			{
				case CharactersTutorialStates.WaitingEnterKitchen:
				{
					UpdateGuestReadyToOrder();
					break;
				}
				case CharactersTutorialStates.FaderOnMagicDish:
				{
					UpdateFaderOnMagicDish();
					break;
				}
				case CharactersTutorialStates.AfterFaderOnMagicDish:
				{
					UpdateAfterFader();
					break;
				}
				default:
					throw new System.ArgumentOutOfRangeException();
			}
		}

		public override void LateUpdate()
		{
			// After completion the nested dialog gets no more LateUpdate calls.
			if(IsCompleted)
				return;

			ActionsLateUpdate();
		}

		/// <summary>
		/// Runs once: it opens the dialog and leaves this state on the same frame.
		/// </summary>
		private void UpdateGuestReadyToOrder()
		{
			TryOpeningDialog(TutorialDialogs.OnTakeOrderWindow);

			_state = CharactersTutorialStates.FaderOnMagicDish;
		}

		private void UpdateFaderOnMagicDish()
		{
			// UpdateGuestReadyToOrder set _currentDialog before switching to this state.
			if(_currentDialog.IsCompleted == false)
				return;

			if(_tutorialFader == null)
			{
				// The clock starts even when the take-order window is missing, so it restarts on
				// each frame until the window appears.
				_timeStartedFader = _timeProvider.Now;

				var takeOrderWindow = _windowsContainer.GetWindow<TakeOrderWindowController>();
				if(takeOrderWindow == null)
					return;

				_takeOrderWindow = takeOrderWindow.Model;

				_tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.MagicRecipeHighLight);
				_tutorialFader.FocusWorldPosition.Value = _takeOrderWindow.MagicRecipePosition;
			}

			// Waits out FaderDuration. If the fader window is Closed earlier, the state is left
			// at once.
			if(_timeProvider.Now.Subtract(_timeStartedFader).TotalSeconds < ConfigQuestAction.FaderDuration &&
				_tutorialFader.State != WindowStates.Closed)
			{
				return;
			}

			// Reached when FaderDuration has passed or the fader was closed early.
			_magicCookingStatistics.SendPreorderEvent("Erema_bubble_tap");

			CloseTutorialFader();
			CloseDialogWindow();

			// The dialog is cleared just before this and the next one opens right after, so
			// UpdateAfterFader finds _currentDialog set.
			_state = CharactersTutorialStates.AfterFaderOnMagicDish;
			TryOpeningDialog(TutorialDialogs.AfterBubbleFader);
		}

		private void UpdateAfterFader()
		{
			if(_currentDialog.IsCompleted == false)
				return;

			// Checked before the fader test, so completion takes effect even while the button
			// fader is still shown.
			if(_takeOrderWindow.State == WindowStates.StartingToClose)
			{
				CloseDialogWindow();
				CloseTutorialFader();
				IsCompleted = true;
				return;
			}

			// The fader stays non-null after the first pass until completion, so AddIngredients
			// runs once.
			if(_tutorialFader != null)
				return;

			_magicIngredientProgress.AddIngredients(ConfigQuestAction.AddIngredientId, ConfigQuestAction.AddIngredientIdCount);

			_magicCookingStatistics.SendPreorderEvent("Erema_recept_tap");

			_tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.TakeOrderButton);
			_tutorialFader.FocusWorldPosition.Value = _takeOrderWindow.TakeOrderButtonPosition;
		}

		private void TryOpeningDialog(TutorialDialogs dialogType)
		{
			ConfigQuestActionDialog dialogActionConfig = ConfigQuestAction.GetConfigDialogAction(dialogType);
			_currentDialog = _questActionFactory.Create(dialogActionConfig);
			_currentDialog.Start();
		}

		private TutorialFaderWindowModel GetTutorialFaderModel(TutorialFaderFocusScales type)
		{
			//Если был окончательно закрыт - нужен новый файдер
			if(_tutorialFader == null || _tutorialFader.State > WindowStates.Opened)
			{
				_tutorialFader = _windowsSpawner
					.Create<TutorialFaderWindowController>(
						WindowPrefabNames.TutorialFader, WindowRoots.TutorialFader).Model;
			}

			// Scale and finger flag come from the config entry for this focus type and are
			// reapplied even when the fader is reused.
			TutorialFocusSetting config = ConfigQuestAction.GetTutorialFocusSetting(type);
			_tutorialFader.FocusScale.Value = config.Scale;
			_tutorialFader.ShowFinger = config.ShowFinger;

			return _tutorialFader;
		}

		private void CloseDialogWindow()
		{
			_currentDialog = null;
		}

		private void CloseTutorialFader()
		{
			if(_tutorialFader == null)
				return;

			_tutorialFader.Close();
			_tutorialFader = null;
		}

		private void ActionsUpdate()
		{
			if(_currentDialog != null)
				_currentDialog.Update();
		}

		private void ActionsLateUpdate()
		{
			if(_currentDialog != null)
				_currentDialog.LateUpdate();
		}
	}
}
