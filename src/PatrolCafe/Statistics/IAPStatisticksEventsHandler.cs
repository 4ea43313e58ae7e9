/*
 * Sends "IAP" analytics events that record where the shop was shown and where purchases came from.
 * Each show method stores its place in _showPlace and sends a "Show" event. SendPurchaseEvent then
 * sends a "Buy" event with the last stored place. Because the place is shared, a purchase is
 * credited to the most recent show.
 */
namespace PatrolCafe.Statistics
{
    using DRARITEC.Generic.Extensions;
    using PatrolCafe.Statistic;
    using PatrolCafe.Ui;

    public class IAPStatisticksEventsHandler
    {
        private const string IAPStatisticsHeader = "IAP";
        private const string IAPShowStatisticsEvenets = "Show";
        private const string IAPBuyStatisticsEvenets = "Buy";

        private const string ShowOrder = "Order";
        public const string ShowGift = "Timereward";
        private const string ShowOffer = "Offer";
        private const string ShowCostumes = "Costumes";
        private const string ShowMagic = "Magic";
        private const string ShowKitchenMagic = "Magic_kitchen";

        private readonly AppStatistic _appStatistic;
        private readonly WindowsContainer _windowsContainer;
        
        /// <summary>
        /// Null until a show method runs. Each later show overwrites it.
        /// </summary>
        private string _showPlace;

        public IAPStatisticksEventsHandler(AppStatistic appStatistic, WindowsContainer windowsContainer)
        {
            _appStatistic = appStatistic;
            _windowsContainer = windowsContainer;
        }

        public void SendShowFromOrderEvent()
        {
            _showPlace = ShowOrder;
            SendShowEvent();
        }

        public void SendShowFromOfferEvent()
        {
            _showPlace = ShowOffer;
            SendShowEvent();
        }

        public void SendFromGiftEvent()
        {
            _showPlace = ShowGift;
            SendShowEvent();
        }

        public void SendShowFromCostumesEvent()
        {
            _showPlace = ShowCostumes;
            SendShowEvent();
        }

        public void SendShowFromMagicEvent()
        {
            // The magic shop is reported as opened from the kitchen while a
            // ProgressOrderWindowController window exists.
            if (_windowsContainer.GetWindow<ProgressOrderWindowController>() != null)
            {
                _showPlace = ShowKitchenMagic;
            }
            else
            {
                _showPlace = ShowMagic;
            }

            SendShowEvent();
        }

        public void SendPurchaseEvent()
        {
            // No show recorded yet, so the purchase cannot be credited. A warning is logged and
            // nothing is sent.
            if (_showPlace.IsEmpty())
            {
                UnityEngine.Debug.LogWarning("_showPlace is null or empty. Can't send purchase event. Probably the app was loaded first time after instalation with purchase already made.");

                return;
            }

            // _showPlace is not cleared here, so further purchases are credited to the same place.
            SendEvent(IAPBuyStatisticsEvenets, _showPlace);
        }

        private void SendShowEvent()
        {
            SendEvent(IAPShowStatisticsEvenets, _showPlace);
        }

        private void SendEvent(string eventType, string eventName)
        {
            _appStatistic.SendEvent(IAPStatisticsHeader, eventType, eventName);
        }
    }
}
