/*
 * Makes the configured girl available, sets her last gift call time to the current time, and shows
 * the new-girl window. Start performs these three steps. Update then checks that window each frame
 * and completes the action once the window is Closed or was never returned.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Time;
using PatrolCafe.Ui;

namespace PatrolCafe.Quests
{
    public class QuestActionGirlsActivator : BaseQuestAction<ConfigQuestActionGirlsActivator>
    {
        private readonly IGirlsProgress _girlsProgress;
        private readonly ITimeProvider _timeProvider;
        private readonly NewGirlsPresenter _newGirlsPresenter;

        private NewGirlWindowModel _newGirlWindow;

        public QuestActionGirlsActivator(
            Config.Quests.BaseConfigQuestAction config, 
            IGirlsProgress girlsProgress, 
            ITimeProvider timeProvider,
            NewGirlsPresenter newGirlsPresenter) : base(config)
        {
            _girlsProgress = girlsProgress;
            _timeProvider = timeProvider;
            _newGirlsPresenter = newGirlsPresenter;
        }

        public override bool IsCompleted { get; protected set; }

        public override void Start()
        {
            Cafe.Girls.Girls girl = ConfigQuestAction.Girl;
            _girlsProgress.SetGirlAvailable(girl);
            // The time comes from ITimeProvider.Now, read in the same Start call as the
            // availability change.
            _girlsProgress.SetLastGiftCallTime(girl, _timeProvider.Now);
            _newGirlWindow = _newGirlsPresenter.ShowNewGirl(girl);
        }

        public override void Update()
        {
            // After completion the window reference is already null, so this guard keeps Update
            // from reaching the close branch again.
            if (IsCompleted)
                return;

            // A null window counts as closed, so the action does not wait when ShowNewGirl
            // returned nothing.
            if (_newGirlWindow == null || _newGirlWindow.State == WindowStates.Closed)
            {
                _newGirlWindow = null;
                IsCompleted = true;
                return;
            }
        }

        public override void LateUpdate()
        {
        }
    }
}
