/*
 * Opens a dialog window under the Dialogs root from a list of phrases and a click-through flag,
 * and returns the created window's model to the caller.
 */
using PatrolCafe.Config.Quests;

namespace PatrolCafe.Ui
{
    public class DialogWindowsSpawner
    {
        private readonly WindowsSpawner _windowSpawner;

        public DialogWindowsSpawner(WindowsSpawner windowSpawner)
        {
            _windowSpawner = windowSpawner;
        }

        public DialogWindowModel CreateDialogWindow(System.Collections.Generic.List<DialogSetting> dialogSettings, bool canClickThrough)
        {
            return _windowSpawner.CreateWithData<DialogWindowController, DialogWindowData>(
                new DialogWindowData(dialogSettings, canClickThrough),
                WindowRoots.Dialogs).Model;
        }
    }
}
