/*
 * Reports steps of the room upgrade tutorial under header "Tutorial5" and category "Cosmetick",
 * with callers passing the step string as the event name.
 */
using PatrolCafe.Statistic;

namespace PatrolCafe.Statistics
{
    public class TutorialRoomUpgradeStatisticsHandler
    {
        private const string StatisticHeader = "Tutorial5";
        private const string StatisticUpgrade = "Cosmetick";
        public const string Start = "Start";
        public const string IconTap = "Icon_tap";
        public const string UpgradeTap = "Upgrade_tap";
        public const string DialogComplete = "Dialog_complete";

        private readonly AppStatistic _appStatistic;

        private TutorialRoomUpgradeStatisticsHandler(AppStatistic statistic)
        {
            _appStatistic = statistic;
        }

        /// <summary>
        /// Any string is forwarded unchecked; only the header and category are fixed here.
        /// </summary>
        public void SendEvent(string eventName)
        {
            _appStatistic.SendEvent(StatisticHeader, StatisticUpgrade, eventName);
        }
    }
}
