/*
 * Applies an Award to the player: it adds money, sends money achievement events, plays the coin
 * sound, records day statistics, adds the magic ingredient if there is one, and finally raises
 * IsAwardGiven. ResetIsAwardGiven lowers the flag again for the next award.
 */
using DRARITEC.Audio;
using DRARITEC.MVC.Properties;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Statistics;
using UnityEngine;

namespace PatrolCafe.Orders
{
    public class AwardHandler
    {
        private const Sound CoinCountingSound = Sound.CoinСounting;

        private readonly IMoney _money;
        private readonly MagicIngredientsProgress _magicIngredientsProgress;
        private readonly DayStatisticsHandler _dayStatisticsHandler;
        private readonly MoneyAchiveStatisticsEventsHandler _moneyAchiveStatisticsEvents;
        
        public ChangableProperty<bool> IsAwardGiven { get; private set; }

        public AwardHandler(IMoney money, 
            MagicIngredientsProgress magicIngredientsProgress,
            DayStatisticsHandler dayStatisticsHandler,
            MoneyAchiveStatisticsEventsHandler moneyAchiveStatisticsEvents)
        {
            
            _magicIngredientsProgress = magicIngredientsProgress;
            _money = money;
            _dayStatisticsHandler = dayStatisticsHandler;
            _moneyAchiveStatisticsEvents = moneyAchiveStatisticsEvents;

            IsAwardGiven = new ChangableProperty<bool>();
        }

        public void HandleAward(Award award)
        {
            // MoneyTotal is recomputed on each read. Its inputs do not change between here and the
            // statistics call, so both calls get the same amount.
            _money.Add(award.MoneyTotal);

            // Sent after the money is added, so the events see the new balance.
            _moneyAchiveStatisticsEvents.SendMoneyEvents();

            CoinCountingSound.Play();
            _dayStatisticsHandler.AddMoney(award.MoneyTotal);
            
            // Only awards that report a magic ingredient add to ingredient progress and
            // statistics. Null and None awards add nothing.
            if (award.HasMagicIngredient)
            {
                _magicIngredientsProgress.AddIngredients(award.MagicIngredientId, award.MagicIngredientCount);
                _dayStatisticsHandler.AddMagicIngredients(award.MagicIngredientId, award.MagicIngredientCount);
            }

            // Set last, so anything watching the flag sees money and ingredients already updated.
            IsAwardGiven.Value = true;
        }

        public void ResetIsAwardGiven()
        {
            // The value is lowered first and then Reset is called on the property, in that order.
            IsAwardGiven.Value = false;
            IsAwardGiven.Reset();
        }
    }
}
