/*
 * Allows guest spawning on Start, then on each Update compares the guests model's awarded-guest
 * count with the configured target and marks itself completed once it is reached; it never becomes
 * rejected or ready to save.
 */
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using DRARITEC.MVC;

namespace PatrolCafe.Quests
{
	public class QuestStandardGuests : IQuest, IModel
	{
		private readonly IGuestsModel _guestsModel;
		private readonly ConfigMisc _configMisc;


		
		public QuestStandardGuests(IGuestsModel guestsModel, ConfigMisc configMisc)
		{
			_guestsModel = guestsModel;
			_configMisc = configMisc;
		}

		public bool IsCompleted { get; private set; }
		
		public bool IsRejected { get; private set; }

		public bool IsReadyToSaveProgress { get; private set; } = false;
		
		public QuestIds Id => QuestIds.StandardGuests;

		
		public void Start()
		{
			_guestsModel.IsAllowedToSpawnGuests = true;
		}

		public void Update()
		{
			if (IsCompleted)
				return;
			
			CheckAwardedGuests();
		}

		public void LateUpdate()
		{
		}
		
		private void CheckAwardedGuests()
		{
			// Uses >= so a count that jumps past the target still completes, e.g. target 5 and
			// count 6.
			if (_guestsModel.AwardedGuestsCount >= _configMisc.QuestStandardGuestsCount)
				IsCompleted = true;
		}
	}
}
