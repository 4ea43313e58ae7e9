/*
 * Runs the room-upgrade tutorial as a per-frame state machine. Start marks the tutorial complete
 * at once if any room is above level 1 or the upgrades list has more than one entry. Otherwise it
 * opens the first dialog and records the level of the listed room. Update then walks through a
 * chain of dialogs and fader highlights: the HUD upgrade button, the enable-rooms window's button
 * for the room, and then either the unlock button or, when resources are short, the window's exit
 * button. Most steps wait until the current dialog window is closed. After each state step, Update
 * clears references to windows that have closed so that later lookups fetch them again. A change
 * in the room's level ends the guided part and raises `IsReadyToSaveProgress` for one frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Cafe.Rooms;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Ui;
using UnityEngine;

namespace PatrolCafe.Quests
{
    public class QuestActionTutorialRoomUpgrade : BaseQuestAction<ConfigQuestActionTutorialUpgradeRoom>
    {
        private readonly WindowsSpawner _windowsSpawner;
        private readonly DialogWindowsSpawner _dialogWindowsSpawner;
        private readonly WindowsContainer _windowsContainer;
        private readonly IRoomsProgress _roomsProgress;
        private readonly MagicIngredientsProgress _magicIngredientsProgress;
        private readonly IMoney _money;
        private readonly ConfigRooms _configRooms;
        /// <summary>
        /// Set in Start to the first room from the upgrades list, and assigned again by
        /// CheckIsEnoughResources. The level snapshot in Start and the enable-window button lookup
        /// both read it.
        /// </summary>
        private RoomTypes _room;
        
        private TutotorialUpgradeRoomStates _state;
        /// <summary>
        /// Level of `_room` captured in Start. `UpdateUpgradeComplete` waits for the current level
        /// to differ from it.
        /// </summary>
        private int _prevRoomUpgradeLevel;
        private TutorialFaderWindowModel _tutorialFader;
        /// <summary>
        /// Dialog window currently shown. It is set only by `TryOpeningDialog` and nulled once
        /// `CheckDialogState` sees it closed.
        /// </summary>
        private DialogWindowModel _dialogWindow;

        /// <summary>
        /// These window lookups are cached once found and cleared by the Check*State methods when
        /// the window's model reports Closed.
        /// </summary>
        private EnableRoomsUpgradeWindowController _upgradeEnableWindowController;
        private UnlockUpgradeRoomWindowController _upgradeWindowController;

        public QuestActionTutorialRoomUpgrade(BaseConfigQuestAction configQuestAction,
            WindowsSpawner windowsSpawner, DialogWindowsSpawner dialogWindowsSpawner,
            WindowsContainer windowsContainer, IRoomsProgress roomProgress, MagicIngredientsProgress magicIngredients,
            IMoney money, ConfigRooms configRooms) : base(configQuestAction)
        {
            _windowsSpawner = windowsSpawner;
            _dialogWindowsSpawner = dialogWindowsSpawner;
            _windowsContainer = windowsContainer;
            _roomsProgress = roomProgress;
            _magicIngredientsProgress = magicIngredients;
            _money = money;
            _configRooms = configRooms;
        }

        public override bool IsCompleted { get; protected set; }

        public override void Start()
        {
            // Every value of `RoomTypes` is checked for an upgrade level above 1.
            var rooms = ((RoomTypes[]) Enum.GetValues(typeof(RoomTypes))).Cast<RoomTypes>();
            if (rooms.Any(r => _roomsProgress.GetUpgradeLevelOfRoom(r) > 1) ||
                _roomsProgress.GetUpgradesList().Count > 1)
            {
                IsCompleted = true;
                return;
            }

            TryOpeningDialog(TutorialDialogs.UpgradeRoomBegin, false);
            // `FirstOrDefault` yields the default `RoomTypes` value when the upgrades list is
            // empty.
            _room = _roomsProgress.GetUpgradesList().FirstOrDefault();
            _prevRoomUpgradeLevel = _roomsProgress.GetUpgradeLevelOfRoom(_room);
            _state = TutotorialUpgradeRoomStates.UpgradeBegin;
        }

        public override void Update()
        {
            switch (_state)
            {
                case TutotorialUpgradeRoomStates.UpgradeBegin:
                    // The first three states only chain dialogs. Each waits for the previous
                    // dialog window to close, opens the next one and advances; for example,
                    // `UpgradeBegin` opens `BeforeUnlockButtonClick` once the begin dialog has
                    // closed.
                    ShowDialog(TutorialDialogs.BeforeUnlockButtonClick,
                        TutotorialUpgradeRoomStates.UpgradeRequirementDialog);
                    break;
                case TutotorialUpgradeRoomStates.UpgradeRequirementDialog:
                    ShowDialog(TutorialDialogs.UpgradeRoomRequirement,
                        TutotorialUpgradeRoomStates.UpgradeIconClickRequest);
                    break;
                case TutotorialUpgradeRoomStates.UpgradeIconClickRequest:
                    ShowDialog(TutorialDialogs.UpgradeRoomIconClickRequest, 
                        TutotorialUpgradeRoomStates.UpgradeIconFade);
                    break;
                case TutotorialUpgradeRoomStates.UpgradeIconFade:
                    UpdateIconClickRequest();
                    break;
                case TutotorialUpgradeRoomStates.UpgradeWindowClickRequest:
                    UpdateUpgradeWindwClickRequest();
                    break;
                case TutotorialUpgradeRoomStates.UpgradeWindowFade:
                    UpdateUpgradeWindowClick();
                    break;
                case TutotorialUpgradeRoomStates.UpgradeCloseButtonFade:
                    UpdateUpgradeExitButtonClick();
                    break;
                case TutotorialUpgradeRoomStates.UpgradeButtonClickRequest:
                    UpdateUpgradeButtonClickRequest();
                    break;
                case TutotorialUpgradeRoomStates.UpgradeButtonFade:
                    UpdateUpgradeButtonClick();
                    break;
                case TutotorialUpgradeRoomStates.UpgradeRoomAdvantages:
                    UpdateUpgradeComplete();;
                    break;
                case TutotorialUpgradeRoomStates.UpgradeComplete:
                    // The tutorial finishes only after the end dialog is closed and
                    // `CheckUpgradeWindowState` has cleared the unlock window reference. On the
                    // not-enough-resources path this state is reached through the exit-button
                    // highlight, so closing the window finishes the tutorial without an upgrade.
                    if (IsDialogClose() && _upgradeWindowController == null)
                    {
                        CloseTutorialFader();
                        IsCompleted = true;
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // These run after the state handler, so a window that closed in this frame is
            // forgotten before the next frame's lookups.
            ChecUpgradeEnablekWindowState();
            CheckUpgradeWindowState();
            CheckDialogState();
        }

        public override void LateUpdate()
        {
            // Because this is cleared in every LateUpdate, `IsReadyToSaveProgress` stays true only
            // for the frame in which `UpdateUpgradeComplete` set it.
            IsReadyToSaveProgress = false;
        }

        private void UpdateIconClickRequest()
        {
            if (!IsDialogClose()) return;
            var upgradeBtnPosition = _windowsContainer.GetWindow<CafeHudWindowController>().GetPositionOfUpgradeButton();

            SetFader(upgradeBtnPosition, TutorialFaderFocusScales.UpgradeHudButton,
                TutotorialUpgradeRoomStates.UpgradeWindowClickRequest);
        }

        private void UpdateUpgradeWindwClickRequest()
        {
            // Both conditions must hold: the dialog is closed and the enable-rooms window has been
            // found, which also blocks its close buttons.
            if (!IsDialogClose() || !IsEnableUpgradeWindowOpened()) return;
            CloseTutorialFader();
            TryOpeningDialog(TutorialDialogs.UpgradeRoomButtonClickRequest, false);
            _state = TutotorialUpgradeRoomStates.UpgradeWindowFade;
        }

        private void UpdateUpgradeWindowClick()
        {
            if (!IsDialogClose()) return;
            CloseTutorialFader();
            // The highlight goes on the enable window's button for `_room`, which was chosen in
            // Start.
            SetFader(_upgradeEnableWindowController.GetUpgradeButtonPosition(_room),
                TutorialFaderFocusScales.UpgradeWindowButton,
                TutotorialUpgradeRoomStates.UpgradeButtonClickRequest);
        }

        private void UpdateUpgradeButtonClickRequest()
        {
            // `IsUpgradeWindowOpened` also decides whether the unlock window's close buttons are
            // blocked.
            if (!IsDialogClose() || !IsUpgradeWindowOpened()) return;
            CloseTutorialFader();
            // The resource check chooses the branch. With too little money or too few magic
            // ingredients the player is told so and guided to the exit. Otherwise the player is
            // guided to the unlock button.
            if (!CheckIsEnoughResources())
            {
                TryOpeningDialog(TutorialDialogs.UpgradeRoomNotEnoughResources, false);
                _state = TutotorialUpgradeRoomStates.UpgradeCloseButtonFade;
            }
            else
            {
                TryOpeningDialog(TutorialDialogs.UpgradeRoomWindowClickRequest, false);
                _state = TutotorialUpgradeRoomStates.UpgradeButtonFade;
            }
        }

        private void UpdateUpgradeExitButtonClick()
        {
            if (!IsDialogClose()) return;
            CloseTutorialFader();
            SetFader(_windowsContainer.GetWindow<UnlockUpgradeRoomWindowController>().Model.ExitButtonPosition,
                TutorialFaderFocusScales.UpgradeWindowExitButton, TutotorialUpgradeRoomStates.UpgradeComplete);
        }

        private void UpdateUpgradeButtonClick()
        {
            if (!IsDialogClose()) return;
            CloseTutorialFader();
            SetFader(_windowsContainer.GetWindow<UnlockUpgradeRoomWindowController>().Model.UnlockUpgradeButtonPosition,
                TutorialFaderFocusScales.UnlockButton, TutotorialUpgradeRoomStates.UpgradeRoomAdvantages);;
        }

        private void UpdateUpgradeComplete()
        {
            // The upgrade is detected by polling the level. Any change from the snapshot counts,
            // not only an increase of one.
            if (_prevRoomUpgradeLevel == _roomsProgress.GetUpgradeLevelOfRoom(_room)) return;
            IsReadyToSaveProgress = true;
            CloseTutorialFader();
            TryOpeningDialog(TutorialDialogs.UpgradeRoomEnd, false);
            _state = TutotorialUpgradeRoomStates.UpgradeComplete;
        }

        private void TryOpeningDialog(TutorialDialogs dialogType, bool canClickThrough)
        {
            var dialog = ConfigQuestAction.GetDialog(dialogType);

            // An empty configured dialog opens no window and leaves `_dialogWindow` unchanged. The
            // flow then continues as soon as any earlier window is closed.
            if (dialog.IsEmpty) return;

            _dialogWindow = _dialogWindowsSpawner.CreateDialogWindow(new List<DialogSetting>{dialog}, canClickThrough);
        }

        private TutorialFaderWindowModel GetTutorialFaderModel()
        {
            // An existing fader is reused while its state is not ordered after `Opened`. Otherwise
            // a fresh fader window is spawned.
            if (_tutorialFader == null || _tutorialFader.State > WindowStates.Opened)
            {
                _tutorialFader = _windowsSpawner.Create<TutorialFaderWindowController>
                    (WindowPrefabNames.TutorialFader, WindowRoots.TutorialFader).Model;
            }

            return _tutorialFader;
        }

        private void CloseDialogWindow()
        {
            if (_dialogWindow == null) return;
            _dialogWindow.Close();
            _dialogWindow = null;
        }

        private void CloseTutorialFader()
        {
            if (_tutorialFader == null) return;
            _tutorialFader.Close();
            _tutorialFader = null;
        }

        private void ShowDialog(TutorialDialogs dialog, TutotorialUpgradeRoomStates nextState)
        {
            if (!IsDialogClose()) return;
            TryOpeningDialog(dialog, false);
            _state = nextState;
        }

        private bool IsDialogClose()
        {
            // A null window counts as closed, so a step with no dialog proceeds on the next frame.
            return _dialogWindow == null || _dialogWindow.State == WindowStates.Closed;
        }

        private bool IsEnableUpgradeWindowOpened()
        {
            // The lookup is retried on each call until the window exists. Once it is found, its
            // close buttons are blocked so the player stays in it.
            if (_upgradeEnableWindowController == null)
                _upgradeEnableWindowController = _windowsContainer.GetWindow<EnableRoomsUpgradeWindowController>();
            if (_upgradeEnableWindowController == null)
                return false;
            _upgradeEnableWindowController.BlockCloseButtons();
            
            return true;
        }

        private bool IsUpgradeWindowOpened()
        {
            if (_upgradeWindowController == null)
                _upgradeWindowController = _windowsContainer.GetWindow<UnlockUpgradeRoomWindowController>();
            if (_upgradeWindowController == null)
                return false;
            // The close buttons are blocked only when resources suffice. When they don't, the
            // player must be able to close the window, because the tutorial then points at the
            // exit button.
            if (CheckIsEnoughResources())
            {
                _upgradeWindowController.BlockCloseButtons();
            }
            
            return true;
            
        }

        private void SetFader(Vector3 focus, TutorialFaderFocusScales scaleType, TutotorialUpgradeRoomStates nextState,
            bool setFocusToViewport = false)
        {
            // Any current fader is closed first, so each highlight uses a newly spawned window. By
            // default the focus is set as a world position; `setFocusToViewport` converts it with
            // `WorldToViewportPoint` instead.
            CloseTutorialFader();
            var faderModel = GetTutorialFaderModel();
            if (setFocusToViewport)
                faderModel.WorldToViewportPoint(focus);
            else
                faderModel.FocusWorldPosition.Value = focus;
            faderModel.FocusScale.Value = ConfigQuestAction.GetFocusScale(scaleType).Scale;
            _state = nextState;
        }

        private bool CheckIsEnoughResources()
        {
            // `_room` is reassigned to the first upgrades-list entry, and `First` throws if the
            // list is empty. The requirements are read at index 1. Example: if `RequiredMoney` is
            // 500 and money is 499, the method returns false before it checks any ingredients.
            _room = _roomsProgress.GetUpgradesList().First();
            var upgradeRequirementsData = _configRooms.GetRoomSettings(_room).UpgradeRequirements[1];
                    
            var hasEnoughMoney = _money.Count >= upgradeRequirementsData.RequiredMoney;
            if (!hasEnoughMoney)
                return false;

            var hasEnoughIngredients =
                upgradeRequirementsData.MagicIngredients.All(i =>
                    i.Count <= _magicIngredientsProgress.GetIngredientsCount(i.IngredientId));
            
            return hasEnoughIngredients;
        }

        private void ChecUpgradeEnablekWindowState()
        {
            if (_upgradeEnableWindowController == null) return;
            if (_upgradeEnableWindowController.Model.State == WindowStates.Closed)
                _upgradeEnableWindowController = null;
        }

        private void CheckUpgradeWindowState()
        {
            if (_upgradeWindowController == null) return;
            if (_upgradeWindowController.Model.State == WindowStates.Closed)
                _upgradeWindowController = null;
        }

        private void CheckDialogState()
        {
            if (_dialogWindow == null) return;
            if (_dialogWindow.State == WindowStates.Closed)
                CloseDialogWindow();
        }
    }
}
