/*
 * Reports steps of the magic cooking tutorial under the "Tutorial2" header, in either the
 * "Preorder" or the "Erema_order" category. The event name comes from the caller, or from an
 * ingredient index.
 */
using System.Collections.Generic;
using PatrolCafe.Statistic;

namespace PatrolCafe.Statistics
{
    public class TutorialMagicCookingStatisticsEventsHandler
    {
        private const string TutorialMachinesStatisticsHeader = "Tutorial2";
        private const string PreorderEvent = "Preorder";
        private const string EremeOrderEvent = "Erema_order";
        public const string Start = "Start";
        public const string EremaBubbleTap = "Erema_bubble_tap";
        public const string EremaReceptTap = "Erema_recept_tap";
        public const string Tap = "Tap";
        public const string MagicStart = "Magic_start";
        public const string MandragoraTap = "Mandragora_tap";
        public const string MandragoraTap2 = "Mandragora_tap2";
        public const string PheonixTap = "Pheonix_tap";
        public const string MagicDoneTap = "Magic_done_tap";
        public const string OrderDoneTap = "Order_done_tap";

        private readonly AppStatistic _appStatistic;
        /// <summary>
        /// Maps ingredient indices to step names: 0 is "Mandragora_tap", 1 is "Mandragora_tap2" and
        /// 2 is "Pheonix_tap".
        /// </summary>
        private readonly List<string> _ingredientsNameContainer;

        private string _showPlace;

        public TutorialMagicCookingStatisticsEventsHandler(AppStatistic appStatistic)
        {
            _appStatistic = appStatistic;
            _ingredientsNameContainer = new List<string>
            {
                MandragoraTap,
                MandragoraTap2,
                PheonixTap
            };
        }

        public void SendPreorderEvent(string eventName)
        {
            SendEvent(eventName, PreorderEvent);
        }

        public void SendEremaOrderEvent(string eventName)
        {
            SendEvent(eventName, EremeOrderEvent);
        }

        /// <summary>
        /// The index selects from _ingredientsNameContainer; anything outside 0 to 2 makes the list
        /// indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public void SendEremaOrderEvent(int index)
        {
            SendEvent(_ingredientsNameContainer[index], EremeOrderEvent);
        }

        /// <summary>
        /// Takes the name first and the category second, and forwards them to AppStatistic as
        /// header, category, name.
        /// </summary>
        private void SendEvent(string eventName, string eventType)
        {
            _appStatistic.SendEvent(TutorialMachinesStatisticsHeader, eventType, eventName);
        }
    }
}
