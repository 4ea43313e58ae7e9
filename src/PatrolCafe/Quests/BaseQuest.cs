/*
 * Runs a quest as an ordered list of config actions, with only one live action at a time, built
 * through the action factory. StartActions resets the index and starts the first action, and
 * StartAction skips over any action that completes during its own Start. Each Update ticks the
 * live action, latches its save flag, then moves to the next action once the live one reports
 * completion, unless the quest is already completed. Start must run first so the config's
 * ingredient chance setting is applied.
 */
using System.Collections.Generic;
using DRARITEC.MVC;
using PatrolCafe.Config.Quests;
using UnityEngine;

namespace PatrolCafe.Quests
{
	public abstract class BaseQuest<ConfigQuestT> : IQuest, IModel where ConfigQuestT : BaseConfigQuest
	{
		protected List<BaseConfigQuestAction> _actions;
		private readonly QuestIngredientChances _questIngredientChances;

		protected BaseQuest(BaseConfigQuest config, QuestActionFactory questActionFactory, QuestIngredientChances questIngredientChances)
		{
			_questIngredientChances = questIngredientChances;
			QuestActionFactory = questActionFactory;
			// Becomes null when the config is not a ConfigQuestT.
			ConfigQuest = config as ConfigQuestT;
		}

		protected IQuestAction CurrentQuestAction { get; set; }
		protected QuestActionFactory QuestActionFactory { get; private set; }
		protected ConfigQuestT ConfigQuest { get; private set; }
		protected int CurrentActionIndex { get; set; }
		protected bool HasUncompletedActions => _actions != null && CurrentActionIndex < _actions.Count;

		/// <summary>
		/// True when no action is live or the list is used up; in the second case it also clears
		/// CurrentQuestAction, so reading it has a side effect.
		/// </summary>
		protected bool AreAllActionsCompleted
		{
			get
			{
				if (CurrentQuestAction == null)
				{
					return true;
				}
				if (HasUncompletedActions)
				{
					return false;
				}
				CurrentQuestAction = null;
				return true;
			}
		}

		public bool IsCompleted { get; protected set; }
		public bool IsRejected { get; protected set; }
		public bool IsReadyToSaveProgress { get; private set; }

		public QuestIds Id => ConfigQuest.Id;

		public virtual void Start()
		{
			SetIngredientChancesSetting();
		}

		public virtual void Update()
		{
			if (CurrentQuestAction != null)
			{
				CurrentQuestAction.Update();
			}
			// Order matters here: the save flag is latched before CheckCurrentAction can drop a
			// completed action.
			TrySaveProgress();
			CheckCurrentAction();
		}

		public virtual void LateUpdate()
		{
			if (CurrentQuestAction != null)
			{
				CurrentQuestAction.LateUpdate();
			}
		}

		protected void StartActions(List<BaseConfigQuestAction> actions)
		{
			_actions = actions;
			CurrentActionIndex = 0;
			StartAction();
		}

		private void SetQuestAction()
		{
			CurrentQuestAction = CurrentActionIndex < _actions.Count ? QuestActionFactory.Create(_actions[CurrentActionIndex]) : null;
		}

		/// <summary>
		/// Creates and starts the action at the current index, and repeats while each one finishes
		/// inside Start. Example: with three actions where the first two complete on Start, the
		/// call ends at index 2 with the third action live.
		/// </summary>
		private void StartAction()
		{
			do
			{
				SetQuestAction();
				if (CurrentQuestAction != null)
				{
					CurrentQuestAction.Start();
				}

				if (CurrentQuestAction == null || CurrentQuestAction.IsCompleted == false)
					break;
				CurrentActionIndex++;
			}
			while (CurrentQuestAction.IsCompleted && HasUncompletedActions);
		}

		private void CheckCurrentAction()
		{
			// A completed action is dropped and the index moved on; a new action is started only
			// while the quest itself is not completed.
			if (CurrentQuestAction == null || CurrentQuestAction.IsCompleted == false)
			{
				return;
			}
			CurrentActionIndex++;
			CurrentQuestAction = null;

			if (IsCompleted)
			{
				return;
			}
			StartAction();
		}

		/// <summary>
		/// Once the live action reports ready, the flag stays true; it resets only when no action
		/// is live.
		/// </summary>
		private void TrySaveProgress()
		{
			if (CurrentQuestAction == null)
			{
				IsReadyToSaveProgress = false;
				return;
			}

			if (CurrentQuestAction.IsReadyToSaveProgress)
			{
				IsReadyToSaveProgress = true;
			}
		}

		private void SetIngredientChancesSetting()
		{
			_questIngredientChances.SetChancesSetting(ConfigQuest.IngredientChancesSetting);
		}
	}
}
