/*
 * Drives a tutorial that walks the player through unlocking one room, as a state machine ticked by
 * Update. It can point the camera at the room's unlock mark, and it locks camera movement. It then
 * steps through config dialogs, a fader focused first on the mark and then on the unlock button,
 * and finally the room's activation in progress data, sending statistics events along the way.
 * Dialog and fader windows are created here and dropped once closed, while the unlock and new-room
 * windows are looked up from the window container. Camera movement is given back and progress is
 * flagged savable once the room is active and the splash is closed.
 */
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Camera;
using PatrolCafe.Config.Quests;
using PatrolCafe.Input;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Statistics;
using PatrolCafe.Ui;

namespace PatrolCafe.Quests
{
	public class QuestActionTutorialUnlockRoom : BaseQuestAction<ConfigQuestActionTutorialRoomUnlock>
	{
		private readonly WindowsSpawner _windowsSpawner;
		private readonly RoomsController _roomsController;
		private readonly DialogWindowsSpawner _dialogWindowsSpawner;
		private readonly WindowsContainer _windowsContainer;
		private readonly InputModel _inputModel;
		private readonly IMovableCamera _movableCamera;
		private readonly RoomsProgress _roomsProgress;
		private readonly TutorialUnlockRoomStatisticsEventHandler _tutorialUnlockRoomStatistics;
		private IRoomModel _room;
		private TutotorialUnlockRoomStates _state;
		private TutotorialUnlockRoomStates _nextState;
		private TutorialFaderWindowModel _tutorialFader;
		private DialogWindowModel _dialogWindow;
		private NewRoomWindowController _newRoomWindowController;
		private UnlockUpgradeRoomWindowController _unlockUpgradeRoomWindowController;

		public QuestActionTutorialUnlockRoom(BaseConfigQuestAction configQuestAction,
			CamerasContainer camerasContainer,
			WindowsSpawner windowsSpawner,
			DialogWindowsSpawner dialogWindowsSpawner,
			WindowsContainer windowsContainer,
			InputModel inputModel,
			RoomsController roomsController,
			RoomsProgress roomProgress,
			TutorialUnlockRoomStatisticsEventHandler tutorialUnlockRoomStatistics) : base(configQuestAction)
		{
			_tutorialUnlockRoomStatistics = tutorialUnlockRoomStatistics;
			_windowsSpawner = windowsSpawner;
			_dialogWindowsSpawner = dialogWindowsSpawner;
			_inputModel = inputModel;
			_windowsContainer = windowsContainer;
			_movableCamera = camerasContainer.MovableCamera;
			_roomsController = roomsController;
			_roomsProgress = roomProgress;
		}

		public override bool IsCompleted { get; protected set; }

		public override void Start()
		{
			_room = _roomsController.GetRoom(ConfigQuestAction.RoomType);
			if (ConfigQuestAction.IsMoveToMark)
			{
				_movableCamera.LookAt(_room.UnlockUpgradeMarkPosition);
			}

			// The camera stays locked until UpdateUnlockAdvantages gives it back.
			_inputModel.CanMoveCamera = false;
			_state = TutotorialUnlockRoomStates.UnlockDialog;
			// The first dialog is optional; if its setting is empty, no window exists and the
			// UnlockDialog state moves on without waiting.
			TryOpeningDialog(TutorialDialogs.WhenUnlockMarkAppear, false);
			_tutorialUnlockRoomStatistics.SendEvent("Initialized");
		}

		public override void Update()
		{
			if (IsCompleted)
			{
				return;
			}

			// Each state waits on a dialog, a window or progress, then sets the next one:
			// UnlockDialog, UnlockMarkReadyToClick, UnlockWindowAppear, UnlockWindowAppearDialog,
			// UnlockButtonReadyToClick, UnlockAdvantagesDescribe, NewGuestsDescriptionDialog,
			// Complete.
			switch (_state)
			{
				case TutotorialUnlockRoomStates.UnlockDialog:
					ShowDialog(TutorialDialogs.BeforeUnlockMarkClick, TutotorialUnlockRoomStates.UnlockMarkReadyToClick);
					break;
				case TutotorialUnlockRoomStates.UnlockMarkReadyToClick:
					UpdateUnlockMarkReadyToClick();
					break;
				case TutotorialUnlockRoomStates.UnlockWindowAppear:
					UpdateUnlockWindowAppear();
					break;
				case TutotorialUnlockRoomStates.UnlockWindowAppearDialog:
					ShowDialog(TutorialDialogs.BeforeUnlockButtonClick, TutotorialUnlockRoomStates.UnlockButtonReadyToClick);
					break;
				case TutotorialUnlockRoomStates.UnlockButtonReadyToClick:
					UpdateUnlockButtonReadyToClick();
					break;
				case TutotorialUnlockRoomStates.UnlockAdvantagesDescribe:
					UpdateUnlockAdvantages();
					break;
				case TutotorialUnlockRoomStates.NewGuestsDescriptionDialog:
					ShowDialog(TutorialDialogs.NewGuestDescription, TutotorialUnlockRoomStates.Complete);
					break;
				case TutotorialUnlockRoomStates.Complete:
					if (IsDialogClose())
					{
						_tutorialUnlockRoomStatistics.SendEvent("Dialog_complete");
						IsCompleted = true;
					}
					break;
				default:
					throw new System.ArgumentOutOfRangeException();
			}
			// Runs after the state step, so references to windows that closed this frame are
			// dropped and then looked up or recreated later.
			CheckWindowState();
			CheckDialogState();
		}

		public override void LateUpdate()
		{
			// Clears the flag after each frame's Update, so the owning quest can only read it in
			// the same Update that set it.
			IsReadyToSaveProgress = false;
		}

		private void UpdateUnlockMarkReadyToClick()
		{
			if (IsDialogClose() == false)
			{
				return;
			}
			// Passing true sends the mark's world position through the fader's viewport conversion
			// instead of setting FocusWorldPosition directly.
			SetFader(_room.UnlockUpgradeMarkPosition, TutorialFaderFocusScales.UnlockMark, TutotorialUnlockRoomStates.UnlockWindowAppear, true);
		}

		private void UpdateUnlockWindowAppear()
		{
			if (IsUnlockWindowOpened() == false)
			{
				return;
			}
			CloseTutorialFader();
			TryOpeningDialog(TutorialDialogs.OnUnlockWindowAppear, false);
			_state = TutotorialUnlockRoomStates.UnlockWindowAppearDialog;
		}

		private void UpdateUnlockButtonReadyToClick()
		{
			// Activation is checked first, so the state still moves on if the room went active
			// without this step.
			if (_roomsProgress.IsRoomActive(_room.Type))
			{
				_state = TutotorialUnlockRoomStates.UnlockAdvantagesDescribe;
			}

			if (IsDialogClose() == false || IsUnlockWindowOpened() == false)
			{
				return;
			}
			// Sent only once, because SetFader below leaves this state.
			_tutorialUnlockRoomStatistics.SendEvent("Seal_tap");
			SetFader(_unlockUpgradeRoomWindowController.Model.UnlockUpgradeButtonPosition, TutorialFaderFocusScales.UnlockButton, TutotorialUnlockRoomStates.UnlockAdvantagesDescribe);
		}

		private void UpdateUnlockAdvantages()
		{
			if (!_roomsProgress.IsRoomActive(_room.Type))
			{
				return;
			}
			// The fader goes as soon as the room is active, but the state then waits while the
			// new-room splash is open.
			CloseTutorialFader();
			if (IsNewRoomSplashWindowOpen())
			{
				return;
			}
			_tutorialUnlockRoomStatistics.SendEvent("Unlock_tap");
			IsReadyToSaveProgress = true;
			_inputModel.CanMoveCamera = true;
			_state = TutotorialUnlockRoomStates.NewGuestsDescriptionDialog;
			TryOpeningDialog(TutorialDialogs.UnlockAdvantages, false);
		}

		private void TryOpeningDialog(TutorialDialogs dialogType, bool canClickThrough)
		{
			var setting = ConfigQuestAction.GetDialog(dialogType);
			if (setting.IsEmpty)
			{
				return;
			}
			_dialogWindow = _dialogWindowsSpawner.CreateDialogWindow(new System.Collections.Generic.List<DialogSetting> { setting }, canClickThrough);
		}

		private TutorialFaderWindowModel GetTutorialFaderModel()
		{
			// Reuses the fader unless its state value is past Closing; in that case a new fader
			// window is spawned.
			if (_tutorialFader == null || _tutorialFader.State > WindowStates.Closing)
			{
				_tutorialFader = _windowsSpawner.Create<TutorialFaderWindowController>(WindowPrefabNames.TutorialFader, WindowRoots.TutorialFader)
					.Model;
			}
			return _tutorialFader;
		}

		private void CloseDialogWindow()
		{
			if (_dialogWindow == null)
			{
				return;
			}
			_dialogWindow.Close();
			// Nulling the reference makes IsDialogClose true at once.
			_dialogWindow = null;
		}

		private void CloseTutorialFader()
		{
			if (_tutorialFader == null)
			{
				return;
			}
			_tutorialFader.Close();
			_tutorialFader = null;
		}

		private void ShowDialog(TutorialDialogs dialog, TutotorialUnlockRoomStates nextState)
		{
			if (IsDialogClose() == false)
			{
				return;
			}
			TryOpeningDialog(dialog, false);
			_state = nextState;
		}

		private bool IsDialogClose()
		{
			// A dialog that was never opened (null) counts as closed, so ShowDialog and
			// Complete do not wait on it.
			return _dialogWindow == null || _dialogWindow.State == WindowStates.Closed;
		}

		private bool IsUnlockWindowOpened()
		{
			if (_unlockUpgradeRoomWindowController == null)
			{
				// The lookup is cached until CheckWindowState sees the window closed.
				_unlockUpgradeRoomWindowController = _windowsContainer.GetWindow<UnlockUpgradeRoomWindowController>();
			}

			if (_unlockUpgradeRoomWindowController == null)
			{
				return false;
			}
			// BlockCloseButtons is called on every check while the window is found.
			_unlockUpgradeRoomWindowController.BlockCloseButtons();
			return true;
		}

		private bool IsNewRoomSplashWindowOpen()
		{
			if (_newRoomWindowController == null)
			{
				_newRoomWindowController = _windowsContainer.GetWindow<NewRoomWindowController>();
			}
			// True only while the splash exists and is not Closed; a splash that never appeared
			// does not hold the state.
			return _newRoomWindowController != null && _newRoomWindowController.Model.State != WindowStates.Closed;
		}

		private void SetFader(UnityEngine.Vector3 focus, TutorialFaderFocusScales scaleType, TutotorialUnlockRoomStates nextState, bool setFocusToViewport = false)
		{
			// Any earlier fader is closed first, so GetTutorialFaderModel always spawns a fresh
			// one here.
			CloseTutorialFader();
			TutorialFaderWindowModel fader = GetTutorialFaderModel();
			if (setFocusToViewport)
			{
				fader.WorldToViewportPoint(focus);
			}
			else
			{
				fader.FocusWorldPosition.Value = focus;
			}

			// Scale and finger display come from the config entry for this focus type.
			TutorialFocusSetting setting = ConfigQuestAction.GetTutorialFocusSetting(scaleType);
			fader.FocusScale.Value = setting.Scale;
			fader.ShowFinger = setting.ShowFinger;

			_state = nextState;
		}

		private void CheckWindowState()
		{
			if (_unlockUpgradeRoomWindowController == null)
			{
				return;
			}
			if (_unlockUpgradeRoomWindowController.Model.State == WindowStates.Closed)
			{
				_unlockUpgradeRoomWindowController = null;
			}
		}

		private void CheckDialogState()
		{
			if (_dialogWindow == null)
			{
				return;
			}
			if (_dialogWindow.State == WindowStates.Closed)
			{
				// The window is already closed; CloseDialogWindow still calls Close on it and
				// drops the reference.
				CloseDialogWindow();
			}
		}
	}
}
