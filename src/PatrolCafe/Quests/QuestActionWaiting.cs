/*
 * Completes after DurationWaiting seconds of unpaused time since Start. The pause timer is taken
 * from PauseTimersModel in the constructor. Update measures elapsed time with it, leaving out
 * paused spans. Once the threshold is passed, Update disables the timer and drops it.
 */
using PatrolCafe.Config.Quests;
using PatrolCafe.Time;

namespace PatrolCafe.Quests
{
	public class QuestActionWaiting : BaseQuestAction<ConfigQuestActionWaiting>
	{
		private readonly ITimeProvider _timeProvider;
		
		private PauseTimer _pauseTimer;
		private System.DateTime _timeStarted;
		/// <summary>
		/// Keeps Update idle until Start has set _timeStarted.
		/// </summary>
		private bool _started = false;

		public QuestActionWaiting(BaseConfigQuestAction config, PauseTimersModel pauseTimersModel, ITimeProvider timeProvider) : base(config)
		{
			_timeProvider = timeProvider;
			_pauseTimer = pauseTimersModel.GetPauseTimer();
		}

		public override bool IsCompleted { get; protected set; }

		public override void Start()
		{
			_timeStarted = _timeProvider.Now;
			_started = true;
		}

		public override void Update()
		{
			if (_started == false || IsCompleted)
				return;

			// The comparison is strictly greater: with a DurationWaiting of 3, an elapsed 3.0 s
			// keeps waiting and 3.01 s completes.
			IsCompleted = _pauseTimer.GetUnPausedTimeSince(_timeStarted).TotalSeconds > ConfigQuestAction.DurationWaiting;

            if (IsCompleted == false)
                return;

            // Runs once, because the IsCompleted guard above stops later calls from touching the
            // now null timer.
            _pauseTimer.Disable();
            _pauseTimer = null;
		}

		public override void LateUpdate()
		{

		}
	}
}
