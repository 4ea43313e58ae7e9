/*
 * Sends a "Story" analytics event when a day is completed. The event is named after the storyline
 * that contains the given quest and carries that storyline's count of completed quests as the day
 * number.
 */
namespace PatrolCafe.Statistics
{
    using System.Collections.Generic;
    using System.Linq;
    using Config.Quests;
    using PlayerProgress;
    using Statistic;

    public class DayCompleteStatisticsEventHandler
    {
        /// <summary>
        /// Event header, followed by the action name for each storyline.
        /// </summary>
        private const string DayStatisticsHeader = "Story";
        private const string MainDayStatisticsEvenets = "Main";
        private const string FomaEremaDayStatisticsEvenets = "Side1";
        private const string YagaDayStatisticsEvenets = "Side2";
        private const string LesheyDayStatisticsEvenets = "Side3";
        private const string KosheyDayStatisticsEvenets = "Side4";
        private const string VaselisaDayStatisticsEvenets = "Side5";

        private readonly List<ConfigStoryline> _storylines;
        private readonly IQuestsProgress _questsProgress;
        private readonly AppStatistic _appStatistic;

        private DayCompleteStatisticsEventHandler(AppStatistic appStatistic, List<ConfigStoryline> storylines, IQuestsProgress questsProgress)
        {
            _storylines = storylines;
            _appStatistic = appStatistic;
            _questsProgress = questsProgress;
        }

        public void SendEventDayComplete(QuestIds questId)
        {
            // SingleOrDefault throws if more than one storyline contains the quest. It returns
            // null if none does.
            var storylineRecord = _storylines.SingleOrDefault(s => s.Quests.Any(q => q.Id == questId));

            if (storylineRecord == null)
            {
                UnityEngine.Debug.LogErrorFormat("there is no storyline of this quest id {0}", questId);
                return;
            }

            var storylineId = storylineRecord.Id;
            // The day number is the count of completed quests in this storyline.
            int day = _questsProgress.GetCompletedQuests(storylineId).Length;

            // Storylines not listed here send no event.
            switch (storylineId)
            {
                case StorylineIds.Main:
                case StorylineIds.Tutorial:
                    // Main and Tutorial are reported as one "Main" line. For example, 3 completed
                    // Main quests and 2 completed Tutorial quests send "Day 5 complete".
                    day = _questsProgress.GetCompletedQuests(StorylineIds.Main).Length + _questsProgress.GetCompletedQuests(StorylineIds.Tutorial).Length;
                    SendEvent(MainDayStatisticsEvenets, day);
                    break;
                case StorylineIds.FomaErema:
                    SendEvent(FomaEremaDayStatisticsEvenets, day);
                    break;
                case StorylineIds.Koshey:
                    SendEvent(KosheyDayStatisticsEvenets, day);
                    break;
                case StorylineIds.Leshoi:
                    SendEvent(LesheyDayStatisticsEvenets, day);
                    break;
                case StorylineIds.Vasilisa:
                    SendEvent(VaselisaDayStatisticsEvenets, day);
                    break;
                case StorylineIds.Yaga:
                    SendEvent(YagaDayStatisticsEvenets, day);
                    break;
            }
        }

        private void SendEvent(string sideName, int day)
        {
            _appStatistic.SendEvent(DayStatisticsHeader, sideName, string.Format("Day {0} complete", day));
        }
    }
}
