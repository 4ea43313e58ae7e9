/*
 * Reports analytics events as the player taps through the five cat dialog phrases of the first
 * tutorial. After the fifth phrase, a "Done" event is also sent. Events go under the "Tutorial1"
 * header with the "Cat_dialog_" action.
 */
namespace PatrolCafe.Statistics
{
    using System.Collections.Generic;
    using Statistic;

    public class DialogsStatisticsEventsHandler
    {
        private const string Tutorial1StatisticsEventsHeader = "Tutorial1";

        private const string CatDialogEventsType = "Cat_dialog_";

        /// <summary>
        /// Localization keys of the five cat phrases. They are used as lookup keys into
        /// _dialogsEvents.
        /// </summary>
        private const string CatPharaze1LockKey = "STORY_TUTORIAL1_DIALOG_1";
        private const string CatPharaze2LockKey = "STORY_TUTORIAL1_DIALOG_2";
        private const string CatPharaze3LockKey = "STORY_TUTORIAL1_DIALOG_3";
        private const string CatPharaze4LockKey = "STORY_TUTORIAL1_DIALOG_4";
        private const string CatPharaze5LockKey = "STORY_TUTORIAL1_DIALOG_5";

        private const string CatPhrase1Tap = "Phrase1_tap";
        private const string CatPhrase2Tap = "Phrase2_tap";
        private const string CatPhrase3Tap = "Phrase3_tap";
        private const string CatPhrase4Tap = "Phrase4_tap";
        private const string CatPhrase5Tap = "Phrase5_tap";

        private const string CatDone = "Done";

        private readonly AppStatistic _appStatistic;

        /// <summary>
        /// Maps each phrase key to the event name sent when that phrase is tapped.
        /// </summary>
        private readonly Dictionary<string, string> _dialogsEvents = new Dictionary<string, string>()
        {
            { CatPharaze1LockKey, CatPhrase1Tap },
            { CatPharaze2LockKey, CatPhrase2Tap },
            { CatPharaze3LockKey, CatPhrase3Tap },
            { CatPharaze4LockKey, CatPhrase4Tap },
            { CatPharaze5LockKey, CatPhrase5Tap },
        };

        private DialogsStatisticsEventsHandler(AppStatistic appStatistic)
        {
            _appStatistic = appStatistic;
        }

        public void SendPhraseTap(string phraseKey)
        {
            string phraseTap = string.Empty;

            // Keys not in the map send nothing.
            if (_dialogsEvents.TryGetValue(phraseKey, out phraseTap))
            {
                SendEvent(phraseTap);

                // The fifth phrase sends its tap event first and then "Done".
                if(phraseKey == CatPharaze5LockKey)
                {
                    SendEvent(CatDone);
                }
            }
        }

        private void SendEvent(string eventName)
        {
            _appStatistic.SendEvent(Tutorial1StatisticsEventsHeader, CatDialogEventsType, eventName);
        }
    }
}
