/*
 * Unlocks the machine named in the config through IMachinesProgress and completes at once inside
 * Start. Update and LateUpdate do nothing, so the work happens only when Start is called.
 */
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;

namespace PatrolCafe.Quests
{
	public class QuestActionUnlockMachine : BaseQuestAction<ConfigQuestActionUnlockMachine>
	{
		private readonly IMachinesProgress _progress;

		public QuestActionUnlockMachine(BaseConfigQuestAction config, IMachinesProgress progress) : base(config)
		{
			_progress = progress;
		}

		public override bool IsCompleted { get; protected set; }

		public override void Start()
		{
			var machine = ConfigQuestAction.Machine;
			_progress.Unlock(machine);

			IsCompleted = true;
		}

		public override void Update()
		{

		}

		public override void LateUpdate()
		{

		}
	}
}
