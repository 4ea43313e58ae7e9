/*
 * Steps through a fixed sequence of dialog phrases, with DialogSetting holding the current one.
 * Next reports the tapped phrase to statistics, then either advances or closes the window after
 * the last phrase. Back closes the window, and closing through back is reported as blocked.
 */
using System.Linq;
using DRARITEC.MVC;
using DRARITEC.MVC.Properties;
using PatrolCafe.Config.Quests;
using PatrolCafe.Statistics;

namespace PatrolCafe.Ui
{
    public class DialogWindowModel : BaseInitableWindowModel<DialogWindowData>
    {
        private readonly DialogSetting[] _dialogSettings;
        private readonly DialogsStatisticsEventsHandler _dialogsStatisticsEvents;

        private int _currentDialogIndex;

        public DialogWindowModel(DialogWindowData data,
                                 DialogsStatisticsEventsHandler dialogsStatisticsEvents)
            : base(data)
        {
            // Copied into an array so the order stays fixed for the window's lifetime. Next
            // indexes into it, so the list must contain at least one phrase.
            _dialogSettings = data.DialogSettings.ToArray();
            _dialogsStatisticsEvents = dialogsStatisticsEvents;

            // Starts on the first phrase, or on the type's default value when the list is empty.
            DialogSetting = CreateProperty(_dialogSettings.FirstOrDefault(), UpdateTypes.LateUpdated);
            CanClickThrough = CreateProperty(data.CanClickThrough, UpdateTypes.LateUpdated);
        }

        public ChangableProperty<bool> CanClickThrough { get; private set; }

        public ChangableProperty<DialogSetting> DialogSetting { get; private set; }

        public override bool CanBeClosedWithBack => true;
        public override bool IsClosingWithBackBlocked => true;

        public void Next()
        {
            // Reported before the index moves, so the statistic names the phrase the user just
            // tapped, including the last one.
            _dialogsStatisticsEvents.SendPhraseTap(_dialogSettings[_currentDialogIndex].LocalizationKey);

            // With three phrases, taps on index 0 and 1 advance to 1 and 2, and the tap on index 2
            // closes the window.
            if (_currentDialogIndex >= _dialogSettings.Length - 1)
            {
                Close();
                return;
            }

            _currentDialogIndex += 1;
            DialogSetting.Value = _dialogSettings[_currentDialogIndex];
        }
    }
}
