/*
 * Releases the configured girl from plot control and makes her visible in the dressroom. All of
 * this happens inside Start, which also marks the action complete, so Update and LateUpdate have
 * nothing left to do.
 */
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config.Quests;
using PatrolCafe.Ui;
using PatrolCafe.Wardrobe;

namespace PatrolCafe.Quests
{
	public class QuestActionFreeGirl : BaseQuestAction<ConfigQuestActionFreeGirl>
	{
		private readonly GirlsController _girlsController;
		private readonly IDressroomModel _dressroom;

		public QuestActionFreeGirl(BaseConfigQuestAction config, GirlsController girlsController, IDressroomModel dressroom)
			: base(config)
		{
			_girlsController = girlsController;
			_dressroom = dressroom;
		}

		public override bool IsCompleted { get; protected set; }

		public override void Start()
		{
			Cafe.Girls.Girls girl = ConfigQuestAction.Girl;
			_girlsController.UnplotGirl(girl);
			
			_dressroom.SetVisible(girl, true);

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
