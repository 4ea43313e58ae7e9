/*
 * Sends "Base"/"Clients" analytics events for a guest's star result or for a rejected order.
 */
namespace PatrolCafe.Statistics
{
    using Statistic;

    public class GuestStatisticsEventHandler
    {
        private const string GuestStatisticsHeader = "Base";
        private const string GuestStatisticsEvenets = "Clients";

        private const string Star1Serve = "1Star_serve";
        private const string Star2Serve = "2Star_serve";
        private const string Star3Serve = "3Star_serve";
        private const string Reject = "Reject";

        private readonly AppStatistic _appStatistic;

        private string _showPlace;

        public GuestStatisticsEventHandler(AppStatistic appStatistic)
        {
            _appStatistic = appStatistic;
        }

        /// <summary>
        /// The value is zero-based: 0 sends the one-star event, 1 the two-star event and 2 the
        /// three-star event. Any other value sends nothing.
        /// </summary>
        public void SendStarsResultEvent(int starsNumber)
        {
            switch(starsNumber)
            {
                case 0:
                    SendEvent(Star1Serve);
                    break;

                case 1:
                    SendEvent(Star2Serve);
                    break;

                case 2:
                    SendEvent(Star3Serve);
                    break;
            }
        }

        public void SendRejectEvents()
        {
            SendEvent(Reject);
        }

        private void SendEvent(string eventName)
        {
            _appStatistic.SendEvent(GuestStatisticsHeader, GuestStatisticsEvenets, eventName);
        }
    }
}
