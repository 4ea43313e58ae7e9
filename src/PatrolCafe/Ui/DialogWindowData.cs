/*
 * Input for a dialog window: the ordered phrases to show, and whether clicks may pass through the
 * background to the UI behind it.
 */
using System.Collections.Generic;
using PatrolCafe.Config.Quests;

namespace PatrolCafe.Ui
{
    public class DialogWindowData : BaseWindowData
    {
        public DialogWindowData(List<DialogSetting> dialogSettings, bool canClickThrough)
        {
            DialogSettings = dialogSettings;
            CanClickThrough = canClickThrough;
        }

        public List<DialogSetting> DialogSettings { get; private set; }
        public bool CanClickThrough { get; private set; }
    }
}
