/*
 * Game logic of the magic machine. SetRecipe takes every not-cooked ingredient of the recipe as a
 * target, flags new ingredients and stores the recipe icon. Activation adds up the target counts
 * into MaximumIngredientsCount, and deactivation resets all state. Once the controller reports
 * spraying, LateUpdate marks the targets cooked after CompleteCookingDelay seconds while active.
 * The instruction index switches to the second sound when the spray is ready.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.Audio;
using DRARITEC.Generic.Extensions;
using ModestTree;
using PatrolCafe.Config;
using PatrolCafe.Config.Stickes;
using PatrolCafe.Kitchen;
using PatrolCafe.Orders;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Machines.Magic
{
	public class MagicMachineModel : BaseMachineModel
	{
		private readonly ConfigMagicMachine _configMagicMachine;

		private DateTime _dateTime;
		private Dictionary<IngredientId, Vector3> _pipeBtnPositions;

		private float _instructionsStartDelay;

		public bool IsSprayed { get; private set; }
		public bool IsFlaskChanged { get; set; }
		public bool IsSprayReady { get; set; }
		public int MaximumIngredientsCount { get; set; }
		public IngredientId SpecifyedNextIngredient { get; set; }
		public Vector3 MainBtnPosition { get; set; }
		public Sprite FoodSprite { get; private set; }
		public List<IngredientId> LostIngredientIds { get; private set; }
		public Dictionary<IngredientId, Vector3> PipeBtnPositions
		{
			get
			{
				// Created lazily on first access.
				return _pipeBtnPositions ?? (_pipeBtnPositions = new Dictionary<IngredientId, Vector3>());
			}
		}

		public override MachineTypes MachineType
		{
			get { return MachineTypes.Machine7_Magic; }
		}

		protected override bool IsReplicasCanPlaying
		{
			get { return false; }
		}

		protected override float InstructionsDelay
		{
			get { return _configMagicMachine.InstructionsDelay; }
		}

		protected override float InstructionsStartDelay
		{
			get { return _configMagicMachine.InstructionsStartDelay; }
		}

		protected override bool IsInstructionTimerNeedReset
		{
			// Reset only in frames where the controller reported a flask change.
			get { return IsFlaskChanged; }
		}

		public MagicMachineModel(ConfigIngredients configIngredients,
			ConfigMagicMachine configMagicMachine,
			ITimeProvider timeProvider,
			ConfigStickers configStickers,
			ConfigGirlsKitchen configGirlsKitchen)
			: base(configIngredients, timeProvider, configStickers, configGirlsKitchen)
		{
			_configMagicMachine = configMagicMachine;

			Instructions = new[] { Sound.MagicInstructionSphere1, Sound.MagicInstructionSphere2 };
		}

		public override void SetActive(bool active)
		{
			base.SetActive(active);

			if (!active)
			{
				Reset();
			}
			else
			{
				// Adds to the current total rather than replacing it, and relies on Reset at
				// deactivation to zero it. For example, 2 of A plus 3 of B gives 5.
				Recipe.NotCookedIngredients.ForEach(i =>
				{
					if (TargetIngredients.FirstOrDefault(tI => tI.Id == i.Ingredient.Id) != null)
					{
						MaximumIngredientsCount += i.Count;
					}
				});

				ResetInstructionTimer();
			}
		}

		public override void LateUpdate()
		{
			base.LateUpdate();
			HandleLateUpdate();
		}

		public override void SetRecipe(IKitchenRecipe recipe)
		{
			// Sets Recipe and TargetIngredients itself rather than calling base.SetRecipe.
			Recipe = recipe;

			TargetIngredients = recipe.NotCookedIngredients
				.Select(i => i.Ingredient)
				.ToList();

			LostIngredientIds = TargetIngredients.Select(i => i.Id).ToList();
			SetNonTargetIngredient();
			HasNewIngredients = true;

			FoodSprite = recipe.Recipe.Icon;
		}

		public int GetIngredietCountById(IngredientId id)
		{
			// The id must be among the recipe's not-cooked ingredients.
			return Recipe.NotCookedIngredients.FirstOrDefault(i => i.Ingredient.Id == id).Count;
		}

		public void SetPipeBtnPositions(Dictionary<IngredientId, Vector3> btnPositions)
		{
			btnPositions.ForEach(n =>
			{
				// View positions are merged into the lazily created dictionary one entry at a
				// time.
				PipeBtnPositions.ModifyOrAdd(n.Key, n.Value);
			});
		}

		public Vector3 GetPipeBtnPosition(IngredientId id)
		{
			var result = PipeBtnPositions.FirstOrDefault(n => n.Key == id);

			// A missing id gives the default pair, found by its default Key, so an entry keyed by
			// default(IngredientId) reads as missing too.
			if (result.Key == default(IngredientId))
			{
				Debug.LogError(string.Format("Cannot find pipe btn position of {0} ingredient!", id));

				return Vector3.zero;
			}

			return result.Value;
		}

		public override void Reset()
		{
			base.Reset();

			CookedIngredients = null;
			IsSprayed = false;
			MaximumIngredientsCount = 0;
			Progress = 0;
		}

		public void SetIsSprayed(bool isSprayed)
		{
			IsSprayed = isSprayed;
			if (IsSprayed)
			{
				// The timestamp is taken each time spraying is set true and is used for the
				// cooking delay.
				_dateTime = TimeProvider.Now;
			}
		}

		protected override int GetNextInstructionIdex()
		{
			return IsSprayReady ? 1 : 0;
		}

		private void HandleLateUpdate()
		{
			if (!IsActive) return;

			if (IsSprayed)
			{
				// For example, with a delay of 2, cooking completes in the first LateUpdate at
				// least 2 s after spraying and is reassigned every frame after that.
				if (TimeProvider.Now.Subtract(_dateTime).TotalSeconds >= _configMagicMachine.CompleteCookingDelay)
				{
					AddCookedIngredient();
				}
			}

			CheckInstructionsDelay();

			// Cleared after CheckInstructionsDelay, so a flask change only counts for this frame;
			// the controller sets it again from the view each Updating.
			IsFlaskChanged = false;
		}

		private void AddCookedIngredient()
		{
			// Assigns the same list object, so CookedIngredients and TargetIngredients share one
			// list.
			CookedIngredients = TargetIngredients;
		}
	}
}
