/*
 * Runs a tutorial state machine for the magic machine in the kitchen. It waits until that machine
 * is selected. Then, for each configured awaited ingredient, it opens a nested dialog, highlights
 * the matching pipe button with a fader and waits for the flask to change. It does the same for
 * the main button until the machine has sprayed. Nested dialogs are created through
 * QuestActionFactory and driven from this action's Update and LateUpdate. While it runs, the
 * kitchen back button, the machine instruction and the IngredientsLack dynamic tutorial are
 * switched off, and UpdateCompleted switches them back on.
 */
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.DynamicTutorial;
using PatrolCafe.Input;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines;
using PatrolCafe.Machines.Magic;
using PatrolCafe.Statistics;
using PatrolCafe.Ui;
using System;

namespace PatrolCafe.Quests
{
	public class QuestActionTutorialCharacters : BaseQuestAction<ConfigQuestActionTutorialCharacters>
	{
		private readonly IKitchenModel _kitchen;
		private readonly InputModel _inputModel;
		private readonly WindowsSpawner _windowsSpawner;
		private readonly MachinesContainer _machinesContainer;
		private readonly QuestActionFactory _questActionFactory;
		private readonly TutorialMagicCookingStatisticsEventsHandler _magicCookingStatistics;
		private readonly DynamicTutorialsContainer _dynamicTutorialsContainer;

		/// <summary>
		/// Set to WaitingForMachine in Start. Any value outside the four handled cases makes Update
		/// throw.
		/// </summary>
		private CharactersTutorialStates _state;
		private TutorialFaderWindowModel _tutorialFader;
		private MagicMachineModel _magicMachine;
		private DateTime _timeStartedFader;
		/// <summary>
		/// Nested dialog action owned by this one. A null value means no dialog is open, so the
		/// next step creates one.
		/// </summary>
		private IQuestAction _currentDialog;
		/// <summary>
		/// Index into AwaitedIngredientIds. Each changed flask advances it by one, and reaching the
		/// array length moves on to the main button.
		/// </summary>
		private int _currentIngredientIndex;

		public QuestActionTutorialCharacters(
			BaseConfigQuestAction configQuestAction,
			IKitchenModel kitchen,
			MachinesContainer machinesContainer,
			QuestActionFactory questActionFactory,
			WindowsSpawner windowsSpawner,
			TutorialMagicCookingStatisticsEventsHandler magicCookingStatistics,
			DynamicTutorialsContainer dynamicTutorialsContainer)
			: base(configQuestAction)
		{
			_kitchen = kitchen;
			_machinesContainer = machinesContainer;
			_questActionFactory = questActionFactory;
			_windowsSpawner = windowsSpawner;
			_magicCookingStatistics = magicCookingStatistics;
			_dynamicTutorialsContainer = dynamicTutorialsContainer;
		}

		/// <summary>
		/// Fetched on first use and cached. If the machine is not a MagicMachineModel, the cast
		/// yields null and the lookup is repeated on the next access.
		/// </summary>
		private MagicMachineModel MagicMachine =>
			_magicMachine ??
			(_magicMachine = _machinesContainer.GetMachine(MachineTypes.Machine7_Magic) as MagicMachineModel);

		public override bool IsCompleted { get; protected set; }

		public override void Start()
		{
			_state = CharactersTutorialStates.WaitingForMachine;
			_magicCookingStatistics.SendEremaOrderEvent("Tap");
		}

		public override void Update()
		{
			if(IsCompleted)
				return;

			// The nested dialog is updated before the state step, so a dialog that completes this
			// frame is seen as completed in the same Update.
			ActionsUpdate();

			switch (_state)
			{
				case CharactersTutorialStates.WaitingForMachine:
				{
					UpdateWaitForMachineInKitchen();
					break;
				}
				case CharactersTutorialStates.MagicWaitingForAddBtnClicked:
				{
					UpdateWaitForAddBtnClicked();
					break;
				}
				case CharactersTutorialStates.MagicWaitingForMainBtnClicked:
				{
					UpdateWaitForMainBtnClicked();
					break;
				}
				case CharactersTutorialStates.MagicWaitingCompleted:
				{
					UpdateCompleted();
					break;
				}
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		public override void LateUpdate()
		{
			ActionsLateUpdate();
		}

		private void UpdateWaitForMachineInKitchen()
		{
			if(_kitchen.SelectedMachine != MachineTypes.Machine7_Magic)
				return;

			_magicCookingStatistics.SendEremaOrderEvent("Start");

			// These three switches stay off until UpdateCompleted turns them back on.
			_kitchen.IsButtonBackAllowed = false;
			MagicMachine.CanPlayInstruction = false;
			_dynamicTutorialsContainer.SetIsActiveTutorial(DynamicTutorials.IngredientsLack, false);
			
			_state = CharactersTutorialStates.MagicWaitingForAddBtnClicked;
			_currentIngredientIndex = 0;
		}

		private void UpdateWaitForAddBtnClicked()
		{
			// With an empty AwaitedIngredientIds array this branch runs on the first pass, and the
			// ingredient phase is skipped.
			if(_currentIngredientIndex >= ConfigQuestAction.AwaitedIngredientIds.Length)
			{
				_state = CharactersTutorialStates.MagicWaitingForMainBtnClicked;
				return;
			}

			if(_currentDialog == null)
			{
				TutorialDialogs dialog = ConfigQuestAction.AwaitedIngredientIds[_currentIngredientIndex].Dialog;
				TryOpeningDialog(dialog);
			}
			
			// If _currentDialog was null, it was assigned just above by TryOpeningDialog.
			if(_currentDialog.IsCompleted == false)
				return;

			// Advancing needs both an open fader and a changed flask. With two awaited ingredients
			// the index goes 0, 1, 2. Clearing the dialog makes the next pass open the dialog of
			// the next entry.
			if(_tutorialFader != null && MagicMachine.IsFlaskChanged)
			{
				_magicCookingStatistics.SendEremaOrderEvent(_currentIngredientIndex);
				_currentIngredientIndex++;
				CloseTutorialFader();
				CloseDialogWindow();
				return;
			}

			// An open fader without a flask change means the player has not acted yet, so the step
			// keeps waiting.
			if(_tutorialFader != null)
				return;

			IngredientId awaitedIngredient = ConfigQuestAction.AwaitedIngredientIds[_currentIngredientIndex].Id;
			
			// The fader is placed only once the machine is active, because the pipe button
			// position is read from the machine.
			if(MagicMachine.IsActive == false)
				return;

			_tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.MagicMachineAddLiquidBtn);
			_tutorialFader.WorldToViewportPoint(MagicMachine.GetPipeBtnPosition(awaitedIngredient));

			MagicMachine.SpecifyedNextIngredient = awaitedIngredient;
		}

		private void UpdateWaitForMainBtnClicked()
		{
			// Opens the main-button dialog and returns, so the fader is placed no earlier than the
			// next frame.
			if(_currentDialog == null)
			{
				TryOpeningDialog(TutorialDialogs.MagicMachineMainBtn);
				return;
			}

			if(_currentDialog.IsCompleted == false)
				return;

			if(_tutorialFader != null && MagicMachine.IsSprayed)
			{
				_magicCookingStatistics.SendEremaOrderEvent("Magic_done_tap");

				CloseTutorialFader();
				CloseDialogWindow();
				_state = CharactersTutorialStates.MagicWaitingCompleted;
				return;
			}

			// Repeats every frame until the spray, reapplying the focus settings and position.
			// GetTutorialFaderModel reuses the open fader.
			_tutorialFader = GetTutorialFaderModel(TutorialFaderFocusScales.MagicMachineMainBtn);
			_tutorialFader.WorldToViewportPoint(MagicMachine.MainBtnPosition);
		}

		/// <summary>
		/// Runs once. Setting IsCompleted makes Update return early from then on, and the kitchen,
		/// machine and dynamic tutorial switches are restored here.
		/// </summary>
		private void UpdateCompleted()
		{
			_magicCookingStatistics.SendEremaOrderEvent("Order_done_tap");

			_dynamicTutorialsContainer.SetIsActiveTutorial(DynamicTutorials.IngredientsLack, true);

			IsCompleted = true;
			_kitchen.IsButtonBackAllowed = true;
			MagicMachine.CanPlayInstruction = true;
			CloseDialogWindow();
			CloseTutorialFader();
		}

		private void TryOpeningDialog(TutorialDialogs dialogType)
		{
			ConfigQuestActionDialog dialogActionConfig = ConfigQuestAction.GetConfigDialogAction(dialogType);
			_currentDialog = _questActionFactory.Create(dialogActionConfig);
			_currentDialog.Start();
		}

		private TutorialFaderWindowModel GetTutorialFaderModel(TutorialFaderFocusScales type)
		{
			// A fader whose state is ordered after Opened is replaced by a newly spawned one.
			if(_tutorialFader == null || _tutorialFader.State > WindowStates.Opened)
			{
				_tutorialFader = _windowsSpawner
					.Create<TutorialFaderWindowController>(
						WindowPrefabNames.TutorialFader, WindowRoots.TutorialFader).Model;
			}

			TutorialFocusSetting config = ConfigQuestAction.GetTutorialFocusSetting(type);
			_tutorialFader.FocusScale.Value = config.Scale;
			_tutorialFader.ShowFinger = config.ShowFinger;

			return _tutorialFader;
		}

		private void CloseDialogWindow()
		{
			// Only drops the reference, so the nested dialog action gets no more Update calls. No
			// window is closed here.
			_currentDialog = null;
		}

		private void CloseTutorialFader()
		{
			// With no fader open this returns at once, so callers need not check first.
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
