/*
 * Holds the single current quest and drives it each frame: Update runs the quest, then handles
 * completion (merge temporary progress, record the quest once, drop it), rejection (discard
 * temporary progress, drop it) and save requests (record the quest but keep it running). Recording
 * looks up the one storyline containing the quest id and passes it, with the day's magic item, to
 * the quests progress.
 */
using System.Collections.Generic;
using System.Linq;
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;
using DRARITEC.MVC;
using UnityEngine;

namespace PatrolCafe.Quests
{
	public class QuestsModel : IModel
	{
		private readonly IQuestsProgress _questsProgress;
		private readonly List<ConfigStoryline> _storylines;
		private readonly DayStatisticsHandler _dayStatisticsHandler;
		private readonly Progress _progress;
		private IQuest _currentQuest;


		public QuestsModel(IQuestsProgress questsProgress, List<ConfigStoryline> storylines, DayStatisticsHandler dayStatisticsHandler, Progress progress)
		{
			_questsProgress = questsProgress;
			_storylines = storylines;
			_dayStatisticsHandler = dayStatisticsHandler;
			_progress = progress;
		}

		public QuestIds CurrentQuestId => _currentQuest != null ? _currentQuest.Id : QuestIds.None;

		
		public void SetQuest(IQuest quest)
		{
			// Discards temporary progress left by any previous quest before the new one starts
			// accumulating.
			_progress.ResetTempProgress();
			
			_currentQuest = quest;
		}
		
		public void Update()
		{
			if (_currentQuest == null)
				return;

			_currentQuest.Update();
		
			// Completion is checked first; it clears the quest, so the rejection and save checks
			// then return early in the same frame.
			CheckIfQuestCompleted();
			CheckIfQuestRejected();
			CheckSaveProgress();
		}
		
		public void LateUpdate()
		{
			if (_currentQuest == null)
				return;

			_currentQuest.LateUpdate();
		}

		private void CheckSaveProgress()
		{
			if (_currentQuest == null)
				return;
			
			if (_currentQuest.IsReadyToSaveProgress)
			{
				SetQuestCompleted(_currentQuest.Id);
			}
		}
		
		private void CheckIfQuestCompleted()
		{
			if (_currentQuest == null || !_currentQuest.IsCompleted)
				return;
			
			_progress.MergeTempProgress();

			if (!_questsProgress.IsQuestCompleted(_currentQuest.Id))
			{
				SetQuestCompleted(_currentQuest.Id);
			}
			
			_currentQuest = null;
		}

		private void CheckIfQuestRejected()
		{
			if (_currentQuest == null || !_currentQuest.IsRejected)
				return;
			
			_progress.ResetTempProgress();

			_currentQuest = null;
		}

		private void SetQuestCompleted(QuestIds questId)
		{
			// Standard-guests quests are never written to storyline progress.
			if (questId == QuestIds.StandardGuests)
				return;
			
			// SingleOrDefault throws if two storylines contain the id; none yields null and only
			// logs an error.
			var storyline = _storylines.SingleOrDefault(s => s.Quests.Any(q => q.Id == questId));
			if (storyline == null)
			{
				Debug.LogErrorFormat("There is no storyline that contains quest {0}", questId);
				return;
			}

			_questsProgress.SetQuestCompleted(new QuestInfo(storyline.Id, questId), _dayStatisticsHandler.MagicItem);
		}
	}
}
