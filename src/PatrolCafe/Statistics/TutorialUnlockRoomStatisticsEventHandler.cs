/*
 * Reports steps of the room unlock tutorial under header "Tutorial3" and category "Unlock";
 * callers pass a step string, such as "Seal_tap" or "Unlock_tap", as the event name.
 */
using PatrolCafe.Statistic;

namespace PatrolCafe.Statistics
{
    public class TutorialUnlockRoomStatisticsEventHandler
    {
        private const string StatisticHeader = "Tutorial3";
        private const string StatisticUnlock = "Unlock";
        public const string Initialize = "Initialized";
        public const string SealTap = "Seal_tap";
        public const string UnlockTap = "Unlock_tap";
        public const string DialogComplete = "Dialog_complete";

        private readonly AppStatistic _appStatistic;

        private TutorialUnlockRoomStatisticsEventHandler(AppStatistic statistic)
        {
            _appStatistic = statistic;
        }

        /// <summary>
        /// The name is forwarded exactly as given; nothing checks it against the constants above.
        /// </summary>
        public void SendEvent(string eventName)
        {
            _appStatistic.SendEvent(StatisticHeader, StatisticUnlock, eventName);
        }
    }
}
