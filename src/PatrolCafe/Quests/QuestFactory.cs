/*
 * Picks the next quest to run from the configured storylines and registers it with the quests
 * model. For each storyline it takes the first quest when none has been completed, or else the
 * quest after the last completed one. A candidate is kept only if every one of its conditions is
 * met. One candidate is then picked at random; if there are none, the standard-guests quest is
 * resolved from the container instead.
 */
using System.Collections.Generic;
using System.Linq;
using DRARITEC.Generic.Extensions;
using PatrolCafe.Config.Quests;
using PatrolCafe.PlayerProgress;
using UnityEngine;
using Zenject;

namespace PatrolCafe.Quests
{
	public class QuestFactory : IFactory<IQuest>
	{
		private readonly QuestsModel _questsModel;
		private readonly IQuestsProgress _questsProgress;
		private readonly List<ConfigStoryline> _storylines;
		private readonly QuestFactoryByConfig _questFactory;
		private readonly DiContainer _container;
		private readonly QuestConditionFactory _questConditionFactory;

		public QuestFactory(QuestsModel questsModel,
			IQuestsProgress questsProgress,
			List<ConfigStoryline> storylines,
			QuestFactoryByConfig questFactory,
			DiContainer container,
			QuestConditionFactory questConditionFactory)
		{
			_questsModel = questsModel;
			_questsProgress = questsProgress;
			_storylines = storylines;
			_questFactory = questFactory;
			_container = container;
			_questConditionFactory = questConditionFactory;
		}

		private IQuest QuestInfinite => _container.Resolve<QuestInfinite>();
		private IQuest QuestStandardGuests => _container.Resolve<QuestStandardGuests>();

		public IQuest Create()
		{
			List<BaseConfigQuest> possibleQuests = new List<BaseConfigQuest>();
			foreach (ConfigStoryline storyline in _storylines)
			{
				if (storyline.Quests.Any() == false)
				{
					Debug.LogWarningFormat("StoryLine {0} does not contain any quests.", storyline.Id);
					continue;
				}

				QuestIds lastCompletedId = _questsProgress.GetLastCompletedQuestOfStoryline(storyline.Id);
				BaseConfigQuest potentialQuest;
				if (lastCompletedId == QuestIds.None)
				{
					potentialQuest = storyline.Quests[0];
					if (IsQuestConditionsMet(potentialQuest))
					{
						possibleQuests.Add(potentialQuest);
					}
					continue;
				}
				// An id missing from the list gives -1, so the first quest is tried. The last
				// quest's index, such as 4 of 5, leaves the storyline with nothing next.
				int lastCompletedQuestIndex = storyline.Quests.FindIndex(q => q.Id == lastCompletedId);
				if (lastCompletedQuestIndex >= storyline.Quests.Count - 1)
				{
					continue;
				}
				potentialQuest = storyline.Quests[lastCompletedQuestIndex + 1];
				if (IsQuestConditionsMet(potentialQuest))
				{
					possibleQuests.Add(potentialQuest);
				}
			}

			BaseConfigQuest resultedQuestConfig = possibleQuests.Any() ? possibleQuests.RandomElement() : null;
			return CreateQuest(resultedQuestConfig);
		}

		public bool IsQuestConditionsMet(BaseConfigQuest configQuest)
		{
			if (configQuest.Conditions.Any() == false)
			{
				return true;
			}
			// Conditions are created fresh on each check and tested in order; the first unmet one
			// returns false.
			foreach (var keyValue in configQuest.Conditions)
			{
				IQuestCondition condition = _questConditionFactory.Create(keyValue);
				if (condition.IsMet == false)
				{
					return false;
				}
			}
			return true;
		}

		private IQuest CreateQuest(BaseConfigQuest configQuest)
		{
			IQuest quest = configQuest == null ? QuestStandardGuests : _questFactory.Create(configQuest);
			_questsModel.SetQuest(quest);
			return quest;
		}
	}
}
