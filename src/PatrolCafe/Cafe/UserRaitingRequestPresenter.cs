/*
 * Asks for a user rating at most once per configured period. TryRequestRaiting checks the saved
 * time of the last request and stores the current time before showing the prompt.
 */
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Time;
using DRARITEC.UserRating;

namespace PatrolCafe.Cafe
{
    public class UserRaitingRequestPresenter
    {
        private readonly UserRaitingRequestProgress _userRaitingRequestProgress;
        private readonly ConfigUserRating _configUserRating;
        private readonly ITimeProvider _timeProvider;

        public UserRaitingRequestPresenter(UserRaitingRequestProgress userRaitingRequestProgress,
            ConfigUserRating configUserRating,
            ITimeProvider timeProvider)
        {
            _userRaitingRequestProgress = userRaitingRequestProgress;
            _configUserRating = configUserRating;
            _timeProvider = timeProvider;
        }

        public void TryRequestRaiting()
        {
            if(!CanShowRequest()) return;
            // The time is saved before TryToShow, so the period restarts even if the prompt does
            // not appear.
            _userRaitingRequestProgress.SetLastRequestCallTime(_timeProvider.Now);
            UserRatingMain.Instance.TryToShow();
        }

        private bool CanShowRequest()
        {
            // With no earlier request on record, the request is always allowed.
            if(_userRaitingRequestProgress.IsFirstTimeRequested) return true;
            var lastCallTime = _userRaitingRequestProgress.GetLastRequestCallTime();
            var deltaTicks = _timeProvider.Now.Ticks - lastCallTime.Ticks;
            // Elapsed time is measured in periods. For example, with a 2-day period, 3 days
            // elapsed gives 1.5 and the request is allowed, while 1 day gives 0.5 and it is not.
            var deltaAmount = (float)deltaTicks / _configUserRating.UserRaitnigPeriodSpan.Ticks;
            return deltaAmount >= 1;
        }
    }
}
