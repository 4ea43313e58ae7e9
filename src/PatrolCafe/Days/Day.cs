/*
 * Model for one day driven by a quest. It is created NotActive, and StartDay marks it Started.
 * Each Update then starts the quest and moves the day to InProgress, and later to Completed or
 * Rejected once the quest reports either outcome.
 */
using PatrolCafe.Config.Quests;
using PatrolCafe.Quests;
using DRARITEC.MVC;

namespace PatrolCafe.Days
{
    public class Day : IModel
    {
        public DayStates State { get; set; }

        private readonly IQuest _quest;

        public Day(IQuest quest)
        {
            _quest = quest;
            State = DayStates.NotActive;
        }

        public bool HasSavableQuest
        {
            get
            {
                // Quests with the id Infinite, StandardGuests or None make the day count as having
                // nothing to save.
                return _quest.Id != QuestIds.Infinite && 
                       _quest.Id != QuestIds.StandardGuests &&
                       _quest.Id != QuestIds.None;
            }
        }
        
        public void Update()
        {
            // Order matters here. A day marked Started starts its quest and can finish in the same
            // Update. Completion is checked before rejection, so a quest that is both completed
            // and rejected ends as Completed.
            CheckIsDayStarted();
            CheckIsQuestCompleted();
            CheckIfQuestRejected();
        }

        public void LateUpdate()
        { }

        public void StartDay()
        {
            State = DayStates.Started;
        }
        
        private void CheckIsDayStarted()
        {
            // The quest's Start runs only once, because the state leaves Started right after.
            if (State == DayStates.Started)
            {
                _quest.Start();
                State = DayStates.InProgress;
            }
        }

        private void CheckIsQuestCompleted()
        {
            if (State != DayStates.InProgress || !_quest.IsCompleted)
            {
                return;
            }

            State = DayStates.Completed;
        }
        
        private void CheckIfQuestRejected()
        {
            if (State != DayStates.InProgress || !_quest.IsRejected)
            {
                return;
            }

            State = DayStates.Rejected;
        }
    }
}
