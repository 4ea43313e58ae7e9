/*
 * Runs the life cycle of one cafe day and the screens that follow it. StartNewDay builds and
 * starts a day, and Update drives it each frame. When the day is completed or rejected, Update
 * opens a day-complete window once. When that window closes, the day is cleared and a fader window
 * is spawned. Once the fader reports Opened, the scene target is set to the active scene.
 * Separately, on the second Update call, a fader window that is already present is closed.
 */
namespace PatrolCafe.Days
{
    using Cafe.Guests;
    using Config;
    using DRARITEC.MVC;
    using PlayerProgress;
    using Quests;
    using Ui;

    public class DaysModel : IModel
    {
        /// <summary>
        /// Number of Update calls to skip before the present fader is closed. With 1, the first
        /// call only counts and the second call closes it.
        /// </summary>
        private const int FaderFramesCountMax = 1;

        private readonly DayFactory _dayFactory;
        private readonly DayStatisticsHandler _dayStatisticsHandler;
        private readonly QuestsProgress _questsProgress;
        private readonly WindowsSpawner _windowsSpawner;
        private readonly FaderWindowSpawner _faderWindowSpawner;
        private readonly WindowsContainer _windowsContainer;
        private readonly Statistics.DayCompleteStatisticsEventHandler _dayCompleteStatistics;
        private readonly IGuestsModel _guestsModel;
        private readonly Scenes.IScenesModel _scenesModel;
        private readonly Cafe.UserRaitingRequestPresenter _raitingRequest;
        private readonly ConfigUserRating _configUserRating;

        private int _faderFramesCount;
        private bool _fadedOut;
        /// <summary>
        /// Null between days. Update and LateUpdate skip the day logic while it is null.
        /// </summary>
        private PatrolCafe.Days.Day _day;
        /// <summary>
        /// Non-null from the frame the complete window is spawned until ClearCurrentDay. Keeping it
        /// set stops a second window from being spawned for the same finished day.
        /// </summary>
        private DayCompleteWindowModel _completeWindow;
        /// <summary>
        /// Fader spawned by FadeToNewDay. Update watches it while no day exists.
        /// </summary>
        private PatrolCafe.Ui.IWindowModel _faderWindow;

        public DaysModel(DayFactory dayFactory, Scenes.IScenesModel scenesModel, DayStatisticsHandler dayStatisticsHandler,
            WindowsSpawner windowsSpawner, QuestsProgress questsProgress, IGuestsModel guestsModel, Statistics.DayCompleteStatisticsEventHandler dayCompleteStatistics,
            Cafe.UserRaitingRequestPresenter raitingRequest, FaderWindowSpawner faderWindowSpawner, WindowsContainer windowsContainer, ConfigUserRating configUserRating)
        {
            _raitingRequest = raitingRequest;
            _dayFactory = dayFactory;
            _scenesModel = scenesModel;
            _dayStatisticsHandler = dayStatisticsHandler;
            _windowsSpawner = windowsSpawner;
            _questsProgress = questsProgress;
            _guestsModel = guestsModel;
            _dayCompleteStatistics = dayCompleteStatistics;
            _configUserRating = configUserRating;
            _faderWindowSpawner = faderWindowSpawner;
            _windowsContainer = windowsContainer;
        }

        public void StartNewDay()
        {
            // Statistics are reset before the new day is created, so nothing from the previous day
            // carries into it.
            _dayStatisticsHandler.Reset();
            _day = _dayFactory.Create();
            _day.StartDay();

            // The rating request is tried only after the configured target quest has been
            // completed. It is tried again on every later StartNewDay.
            if(_questsProgress.IsQuestCompleted(_configUserRating.TargetQuest))
            {
                _raitingRequest.TryRequestRaiting();
            }
        }

        public void Update()
        {
            // Runs before the null-day check, so the initial fader gets closed even when no day
            // has started yet.
            CheckFaderOut();

            if (_day == null)
            {
                // Waits until the fader is fully Opened before changing the scene target. The
                // fader is then dropped, so the target is set only once.
                if (_faderWindow != null && _faderWindow.State == PatrolCafe.Ui.WindowStates.Opened)
                {
                    _faderWindow = null;
                    _scenesModel.SceneNameTarget = _scenesModel.SceneNameActive;
                }

                return;
            }

            _day.Update();

            // Both a completed day and a rejected day end the same way: awards are gathered and
            // the complete window is shown.
            if (_day.State == DayStates.Completed || _day.State == DayStates.Rejected)
            {
                if(_completeWindow == null)
                {
                    // Example: if DayCounter is 4, a completed day with a savable quest shows 4.
                    // Any other ending shows 5.
                    int dayCounter = 0;

                    // Only a completed day with a savable quest sends the day-complete statistic.
                    if(_day.State == DayStates.Completed && _day.HasSavableQuest)
                    {
                        _dayCompleteStatistics.SendEventDayComplete(_questsProgress.LastCompletedQuest);
                        dayCounter = _questsProgress.DayCounter;
                    }
                    else
                    {
                        dayCounter = (_questsProgress.DayCounter + 1);
                    }

                    _guestsModel.GatherAllAwards();

                    var windowData = new DayComleteWindowData(dayCounter);
                    _completeWindow = _windowsSpawner.CreateWithData<DayCompleteWindowController, DayComleteWindowData>(windowData).Model;
                }

                // Closing the complete window ends the day and starts the fade.
                if (_completeWindow != null && _completeWindow.State == PatrolCafe.Ui.WindowStates.Closed)
                {
                    ClearCurrentDay();
                }
            }
        }

        /// <summary>
        /// Forwards LateUpdate to the day only when a day exists.
        /// </summary>
        public void LateUpdate()
        {
            if (_day == null)
            {
                return;
            }

            _day.LateUpdate();
        }

        /// <summary>
        /// Clears both the day and the complete window. The next finished day will then spawn a
        /// fresh window.
        /// </summary>
        public void ClearCurrentDay()
        {
            _day = null;
            _completeWindow = null;
            FadeToNewDay();
        }

        private void FadeToNewDay()
        {
            _faderWindow = _faderWindowSpawner.CreateFader();
        }

        /// <summary>
        /// Closes the present fader once, after FaderFramesCountMax calls. After that it returns at
        /// once on every call.
        /// </summary>
        private void CheckFaderOut()
        {
            if (_fadedOut)
            {
                return;
            }

            if (_faderFramesCount < FaderFramesCountMax)
            {
                _faderFramesCount++;
                return;
            }

            FadeOut();
        }

        private void FadeOut()
        {
            // Set before the lookup, so a missing fader window is not searched for again.
            _fadedOut = true;

            var fader = _windowsContainer.GetWindow<FaderWindowController>();

            if (fader == null)
            {
                return;
            }

            fader.Model.Close();
        }
    }
}
