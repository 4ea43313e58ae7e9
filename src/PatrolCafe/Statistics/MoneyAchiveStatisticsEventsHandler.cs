/*
 * Sends a "Gold"/"Saved" statistics event when money is at a milestone amount during a call, and
 * records each sent milestone in Money so it is not sent twice.
 */
using PatrolCafe.PlayerProgress;
using PatrolCafe.Statistic;

namespace PatrolCafe.Statistics
{
    public class MoneyAchiveStatisticsEventsHandler
    {
        private const string MoneyStatisticsHeader = "Gold";
        private const string MoneyStatisticsEvenetsName = "Saved";

        private readonly Money _money;
        private readonly AppStatistic _appStatistic;

        private MoneyAchiveStatisticsEventsHandler(Money money, AppStatistic appStatistic)
        {
            _money = money;
            _appStatistic = appStatistic;
        }

        public void SendMoneyEvents()
        {
            // Integer division keeps whole hundreds: 2050 gives 20, a milestone, and sends 2000;
            // 2150 gives 21 and sends nothing; anything below 100 gives 0.
            int moneyAmount = _money.Count / 100;

            // Milestones are 100 to 1000 in steps of 100, 2000 to 10000 by 1000, 20000 to 100000
            // by 10000 and 200000 to 900000 by 100000. A milestone is only seen if a call happens
            // while the count is inside that hundred, so a jump from 1950 to 2150 between calls
            // skips 2000.
            switch (moneyAmount)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 20:
                case 30:
                case 40:
                case 50:
                case 60:
                case 70:
                case 80:
                case 90:
                case 100:
                case 200:
                case 300:
                case 400:
                case 500:
                case 600:
                case 700:
                case 800:
                case 900:
                case 1000:
                case 2000:
                case 3000:
                case 4000:
                case 5000:
                case 6000:
                case 7000:
                case 8000:
                case 9000:
                    SendMoneyEvent(moneyAmount * 100);
                    break;
            }
        }

        private void SendMoneyEvent(int amount)
        {
            // Milestones already recorded in Money are skipped; recording before sending stops
            // repeat calls from sending the same amount again.
            if (_money.HasReachedPoint(amount))
                return;

            _money.AddReachedPoint(amount);
            _appStatistic.SendEvent(MoneyStatisticsHeader, MoneyStatisticsEvenetsName, amount.ToString());
        }
    }
}
