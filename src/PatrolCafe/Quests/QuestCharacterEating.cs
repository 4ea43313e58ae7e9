/*
 * Runs a quest around one special guest character, or around a set number of standard guests when
 * no character is configured. Start applies the base setup and hands the guests model the
 * character, machines, chance step, guest count and magic kitchen ingredients to spawn with. It
 * blocks spawning while before-start actions exist. Update steps a state machine in which each
 * state runs a config action list through the base class, then waits on a guest state before
 * moving on. The quest completes once the character is gone and the cafe environment is active, or
 * is rejected if the character goes Outside before its order is given.
 */
using System.Collections.Generic;
using System.Linq;
using ModestTree;
using PatrolCafe.Cafe.Guests;
using PatrolCafe.Config;
using PatrolCafe.Config.Quests;
using PatrolCafe.Environment;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines;
using PatrolCafe.Orders;

namespace PatrolCafe.Quests
{
	public class QuestCharacterEating : BaseQuest<ConfigQuestCharacterEating>
	{
		private readonly IGuestsModel _guestsModel;
		private readonly EnvironmentContainer _environmentContainer;
		private readonly ConfigIngredients _configIngredients;
		private readonly PurchaseMachineUnlocker _purchaseMachineUnlocker;
		private CharacterQuestStates _state;
		private IOrder _guestCharacterOrder;
		private IGuest GuestCharacter => _guestsModel.GuestCharacter;
		/// <summary>
		/// The order is cached on the first read that finds a character and is kept after that;
		/// while no character exists it stays null and is retried.
		/// </summary>
		private IOrder GuestCharacterOrder => _guestCharacterOrder ?? (_guestCharacterOrder = GuestCharacter == null ? null : GuestCharacter.Order);

		public QuestCharacterEating(
			BaseConfigQuest config,
			QuestActionFactory questActionFactory,
			IGuestsModel guestsModel,
			EnvironmentContainer environmentContainer,
			ConfigIngredients configIngredients,
			QuestIngredientChances questIngredientChances,
			PurchaseMachineUnlocker purchaseMachineUnlocker)
			: base(config, questActionFactory, questIngredientChances)
		{
			_guestsModel = guestsModel;
			_environmentContainer = environmentContainer;
			_configIngredients = configIngredients;
			_purchaseMachineUnlocker = purchaseMachineUnlocker;
		}

		public override void Start()
		{
			base.Start();
			// Spawning stays off until UpdateBeforeStart has run the before-start actions.
			_guestsModel.IsAllowedToSpawnGuests = ConfigQuest.ActionsBeforeStart.Any() == false;

			List<IngredientAtKitchen> magicKitchenIngredients = null;
			if (ConfigQuest.HasMagicIngredients)
			{
				magicKitchenIngredients = new List<IngredientAtKitchen>();
				// Entries with a zero count are skipped; without magic ingredients, null is passed
				// to the spawner.
				ConfigQuest.MagicIngredients.Where(i => i.Count != 0)
					.ForEach(i => magicKitchenIngredients.Add(
						new IngredientAtKitchen(_configIngredients.GetIngredientById(i.IngredientId), i.Count)));
			}
			_guestsModel.SetSpawnCharacter(
				ConfigQuest.Character,
				ConfigQuest.Machines.Where(m => m != MachineTypes.None).ToList(),
				ConfigQuest.ChanceStep,
				ConfigQuest.StandardGuestsCount,
				magicKitchenIngredients);

			_state = CharacterQuestStates.BeforeStart;
		}

		public override void Update()
		{
			base.Update();
			if (IsCompleted || IsRejected)
			{
				return;
			}
			// Once the character exists, further spawning is switched off every frame.
			if (GuestCharacter != null)
			{
				_guestsModel.IsAllowedToSpawnGuests = false;
			}

			switch (_state)
			{
				case CharacterQuestStates.BeforeStart:
					UpdateBeforeStart();
					break;
				case CharacterQuestStates.AwaitGuestOrder:
					UpdateAwaitGuestOrder();
					break;
				case CharacterQuestStates.BeforeOrderShowing:
					UpdateBeforeShowing();
					break;
				case CharacterQuestStates.AfterOrderShowing:
					UpdateAfterOrderShowing();
					break;
				case CharacterQuestStates.AfterOrderAccepted:
					UpdateAfterOrderAccepted();
					break;
				case CharacterQuestStates.AfterAwardTaken:
					UpdateAfterAwardTaken();
					break;
				case CharacterQuestStates.AwaitAllStandartGuests:
					UpdateAwaitAllStandartGuests();
					break;
				case CharacterQuestStates.Completing:
					UpdateCompleting();
					break;
			}
		}

		private void UpdateBeforeStart()
		{
			// With no character configured, the quest goes straight to waiting for standard
			// guests.
			UpdateWaitForActions(
				ConfigQuest.ActionsBeforeStart,
				ConfigQuest.Character == GuestCharacters.None
					? CharacterQuestStates.AwaitAllStandartGuests
					: CharacterQuestStates.AwaitGuestOrder,
				afterActionsBody: () => { _guestsModel.IsAllowedToSpawnGuests = true; });
		}

		private void UpdateAwaitGuestOrder()
		{
			UpdateWaitForActions(
				null,
				CharacterQuestStates.BeforeOrderShowing,
				transitCondition: () => GuestCharacter != null && GuestCharacter.State == GuestStates.OrderBubbleClicked);
		}

		private void UpdateBeforeShowing()
		{
			UpdateWaitForActions(ConfigQuest.ActionsBeforeOrder,
				CharacterQuestStates.AfterOrderShowing,
				afterActionsBody: CheckGuestStates);
		}

		private void UpdateAfterOrderShowing()
		{
			UpdateWaitForActions(
				ConfigQuest.ActionsOnOrderShowing,
				CharacterQuestStates.AfterOrderAccepted,
				CheckGuestStates,
				() => GuestCharacter != null && GuestCharacter.State == GuestStates.WaitingForOrder);
		}

		private void UpdateAfterOrderAccepted()
		{
			UpdateWaitForActions(
				ConfigQuest.InOrderActions,
				CharacterQuestStates.AfterAwardTaken,
				CheckGuestStates,
				() => GuestCharacter.State == GuestStates.AwardBubbleClicked);
		}

		private void UpdateAfterAwardTaken()
		{
			UpdateWaitForActions(
				ConfigQuest.Actions,
				CharacterQuestStates.Completing,
				afterActionsBody: () => { GuestCharacter.State = GuestStates.ShowingAward; });
		}

		private void UpdateAwaitAllStandartGuests()
		{
			UpdateWaitForActions(
				null,
				CharacterQuestStates.Completing,
				transitCondition: () => _guestsModel.AwardedGuestsCount == ConfigQuest.StandardGuestsCount);
		}

		private void UpdateCompleting()
		{
			// Waits for the character to be absent, Outside or Destroyed, and for the cafe to be
			// the active environment.
			if ((GuestCharacter == null || GuestCharacter.State == GuestStates.Outside || GuestCharacter.State == GuestStates.Destroyed) &&
				_environmentContainer.ActiveEnvironmentType == Environments.Cafe)
			{
				IsCompleted = true;
			}
		}

		private void CheckGuestStates()
		{
			if (GuestCharacter == null)
			{
				return;
			}

			// Turns a clicked order bubble into ShowingOrder, so the machine unlocker is updated
			// while the order is shown.
			if (GuestCharacter.State == GuestStates.OrderBubbleClicked)
			{
				GuestCharacter.State = GuestStates.ShowingOrder;
			}

			if (GuestCharacter.State == GuestStates.ShowingOrder)
			{
				_purchaseMachineUnlocker.Update();
			}

			// A character that is Outside before its order reaches GivenToGuest rejects the quest
			// and sets Completing.
			if (GuestCharacter.State != GuestStates.Outside || GuestCharacterOrder.State == OrderProgressState.GivenToGuest)
			{
				return;
			}
			_state = CharacterQuestStates.Completing;
			IsRejected = true;
		}

		/// <summary>
		/// Shared step for every state. It runs beforeConditionBody each frame, waits for live
		/// actions to finish, and starts executeList once if it differs from _actions. On later
		/// frames it waits for transitCondition, then runs afterActionsBody and switches to
		/// nextState. Example: UpdateAfterAwardTaken starts Actions on its first frame, and after
		/// they finish it sets ShowingAward and then Completing.
		/// </summary>
		private void UpdateWaitForActions(List<BaseConfigQuestAction> executeList, CharacterQuestStates nextState, System.Action beforeConditionBody = null,
			System.Func<bool> transitCondition = null, System.Action afterActionsBody = null)
		{
			beforeConditionBody?.Invoke();
			if (AreAllActionsCompleted == false)
			{
				return;
			}

			// Compared by reference, so the same list is not restarted. An empty list starts no
			// action and passes on the next frame.
			if (executeList != null && _actions != executeList)
			{
				StartActions(executeList);
				return;
			}

			if (transitCondition != null && transitCondition() == false)
			{
				return;
			}

			afterActionsBody?.Invoke();

			_state = nextState;
		}
	}
}
