/*
 * Shows a dialog window built from the config's DialogSettings and completes once that window
 * reports Closed. Start opens the window, and Update checks its state each frame.
 */
using PatrolCafe.Config.Quests;
using PatrolCafe.Ui;
using UnityEngine;
using System.Linq;

namespace PatrolCafe.Quests
{
	public class QuestActionDialog : BaseQuestAction<ConfigQuestActionDialog>
	{
		private readonly WindowsSpawner _windowSpawner;
		private DialogWindowModel _dialogWindow;

		public QuestActionDialog(BaseConfigQuestAction config, WindowsSpawner windowSpawner) : base(config)
		{
			_windowSpawner = windowSpawner;
		}

		public override bool IsCompleted { get; protected set; }

		public override void Start()
		{
			// Null or empty settings complete the action at once and no window is opened.
			if (ConfigQuestAction.DialogSettings == null || ConfigQuestAction.DialogSettings.Any() == false)
			{
				Debug.LogWarning("There is no dialogSettings. Can't show any dialogs.");
				IsCompleted = true;
				return;
			}

			_dialogWindow = _windowSpawner
				.CreateWithData<DialogWindowController, DialogWindowData>(
					new DialogWindowData(ConfigQuestAction.DialogSettings, false)).Model;
		}

		public override void Update()
		{
			// A null window means Start opened nothing or the action already completed. Clearing
			// the window after completion stops any further checks.
			if(_dialogWindow == null || _dialogWindow.State != WindowStates.Closed)
				return;

			IsCompleted = true;
			_dialogWindow = null;
		}

		public override void LateUpdate()
		{
		}
	}
}
