/*
 * A quest that lets guests spawn on Start and then never completes, rejects or asks to save, so a
 * quests model holding it keeps it as the current quest indefinitely.
 */
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Config.Quests;
using DRARITEC.MVC;

namespace PatrolCafe.Quests
{
	public class QuestInfinite : IQuest, IModel
	{
		private readonly IGuestsModel _guestsModel;

		
		public QuestInfinite(IGuestsModel guestsModel)
		{
			_guestsModel = guestsModel;
		}

		public bool IsCompleted => false;

		public bool IsRejected => false;
		
		public bool IsReadyToSaveProgress => false;

		public QuestIds Id => QuestIds.Infinite;

		
		public string StoryNoteLockKey => string.Empty;

		
		public void Start()
		{
			_guestsModel.IsAllowedToSpawnGuests = true;
		}

		public void Update()
		{
		}

		public void LateUpdate()
		{
		}
	}
}
