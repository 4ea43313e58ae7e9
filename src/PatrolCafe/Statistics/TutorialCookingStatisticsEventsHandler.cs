/*
 * Reports steps of the first cooking tutorial under the "Tutorial1" header, in four categories:
 * first customer, kitchen stove, kitchen boiler and reward. Callers pass a step string as the
 * message, and the method they choose decides which category it is counted in. Several constants
 * share the same text, such as "Phase1_tap", "Phase2_tap" and "Tap", so identical messages are
 * told apart only by their category.
 */
using PatrolCafe.Statistic;

namespace PatrolCafe.Statistics
{
    public class TutorialCookingStatisticsEventsHandler
    {
        private const string StatisticHader = "Tutorial1";
        private const string StatisticFirstCustomer = "First_customer";
        private const string StatisticBakery = "Kitchen_stove";
        private const string StatisticDrinks = "Kitchen_boiler";
        private const string StatisticReward = "Reward";
        /// <summary>
        /// Customer-step messages, grouped for use with SendCustomersEvents.
        /// </summary>
        public const string StatisticCustomerPhase1Tap = "Phase1_tap";
        public const string StatisticCustomerPhase2Tap = "Phase2_tap";
        public const string StatisticCustomerBubbleTap = "Bubble_tap";
        public const string StatisticCustomerBubblePhase1Tap = "Bubble_phase1_tap";
        public const string StatisticCustomerOrderTap = "Order_tap";
        /// <summary>
        /// Stove-step messages, grouped for use with SendBakeryEvents; StatisticBakeryTap2 sends
        /// "Button_tap2".
        /// </summary>
        public const string StatisticBakeryPhase1Tap = "Phase1_tap";
        public const string StatisticBakeryPancakesTap = "Pancakes_tap";
        public const string StatisticBakeryPhase2Tap = "Phase2_tap";
        public const string StatisticBakeryTap = "Tap";
        public const string StatisticBakeryPhase3Tap = "Phase3_tap";
        public const string StatisticBakeryButtonTap1 = "Button_tap1";
        public const string StatisticBakeryPhase4Tap = "Phase4_tap";
        public const string StatisticBakeryTap2 = "Button_tap2";
        public const string StatisticBakeryPhase5Tap = "Phase5_tap";
        public const string StatisticBakeryNextMachineTap = "Next_machine_tap";
        /// <summary>
        /// Boiler-step messages, grouped for use with SendDrinksEvents.
        /// </summary>
        public const string StatisticDrinksPhase1Tap = "Phase1_tap";
        public const string StatisticDrinksTap = "Tap";
        public const string StatisticDrinksPhase2Tap = "Phase2_tap";
        public const string StatisticDrinksLeverPull = "Lever_pull";
        public const string StatisticDrinksPhaseStrongerBar = "Phase_stronger_bar";
        public const string StatisticDrinksPhaseReleaseBar = "Phase_release_bar";
        public const string StatisticDrinksCoffeMade = "Coffe_made";
        public const string StatisticDrinksPhase3Tap = "Phase3_tap";
        public const string StatisticDrinksFinishTap = "Finish_tap";
        public const string StatisticDrinksPhase4Tap = "Phase4_tap";
        public const string StatisticDrinksFoodCompleteTap = "Food_complete_tap";
        /// <summary>
        /// Reward-step messages, grouped for use with SendRewardsEvents.
        /// </summary>
        public const string StatisticRewardPhase1Tap = "Phase1_tap";
        public const string StatisticRewardBubbleTap = "Bubble_tap";
        public const string StatisticRewardPhase2Tap = "Phase2_tap";
        public const string StatisticRewardButtonTap = "Reward_button_tap";
        public const string StatisticRewardPhase3Tap = "Phase3_tap";

        private readonly AppStatistic _appStatistic;

        private TutorialCookingStatisticsEventsHandler(AppStatistic statistic)
        {
            _appStatistic = statistic;
        }

        /// <summary>
        /// Any string is accepted; nothing checks that it is one of the constants above.
        /// </summary>
        public void SendCustomersEvents(string message)
        {
            _appStatistic.SendEvent(StatisticHader, StatisticFirstCustomer, message);
        }

        public void SendBakeryEvents(string message)
        {
            _appStatistic.SendEvent(StatisticHader, StatisticBakery, message);
        }

        public void SendDrinksEvents(string message)
        {
            _appStatistic.SendEvent(StatisticHader, StatisticDrinks, message);
        }

        public void SendRewardsEvents(string message)
        {
            _appStatistic.SendEvent(StatisticHader, StatisticReward, message);
        }
    }
}
