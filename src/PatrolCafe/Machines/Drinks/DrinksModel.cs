/*
 * Runs the drinks mini-game each late update. The arm's position raises the water. A released arm
 * is sent back, and once it is back the water's zone is scored onto the bar. When the bar's
 * animation ends the water is dumped, and the end of the dump unblocks input. A completed bar sets
 * CookedIngredients. Tutorial flags add zone prediction, a fixed zone band, one-pour filling, and
 * a pause that waits for TutorialSendArmBack.
 */
using System.Linq;
using DG.Tweening;
using DRARITEC.Audio;
using PatrolCafe.Config;
using PatrolCafe.Config.Stickes;
using PatrolCafe.Kitchen;
using PatrolCafe.Statistics;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Machines.Drinks
{
	public class DrinksModel : BaseMachineModel
	{
		/// <summary>
		/// Added to the predicted level before the zone lookup, which shifts the prediction upward.
		/// </summary>
		private const float PredictionError = 0.1f;
		
		private readonly DrinksArmController _inputController;
		private readonly DrinksWaterModel _water;
		private readonly DrinksBarModel _bar;
		private readonly ConfigDrinks _configDrinks;
		private readonly MachineGameCompleteStatisticksEventHandler _machineGameComplete;

		private float _tutorialArmBackTime;
		private DrinksWaterZone _predictedZone;
		private bool _isInstructionTimerNeedReset;

		private float _instructionsDelay;

		private float _instructionsStartDelay;

		public DrinksModel(DrinksArmController inputController, DrinksWaterModel water, DrinksBarModel bar, 
							ConfigIngredients configIngredients, ConfigDrinks configDrinks,
							ITimeProvider timeProvider, ConfigStickers configStickers, 
							ConfigGirlsKitchen configGirlsKitchen,
							MachineGameCompleteStatisticksEventHandler machineGameComplete) : base(configIngredients, timeProvider,
			configStickers, configGirlsKitchen)
		{
			_machineGameComplete = machineGameComplete;
			_inputController = inputController;
			_water = water;
			_bar = bar;
			_configDrinks = configDrinks;

			// Only one instruction sound exists, which is why GetNextInstructionIdex always
			// returns 0.
			Instructions = new[] { Sound.DrinksInstruction };
		}
		
		private DrinksArmModel InputModel => _inputController.Model;

		/// <summary>
		/// The instruction timer restarts whenever the arm is pressed.
		/// </summary>
		protected override bool IsInstructionTimerNeedReset => IsArmPressed;
		protected override bool IsReplicasCanPlaying => true;

		protected override float InstructionsDelay => _configDrinks.InstructionsDelay;
		protected override float InstructionsStartDelay => _configDrinks.InstructionsStartDelay;

		public override MachineTypes MachineType => MachineTypes.Machine1_Drinks;

		public Vector3 PositionKnob => InputModel.PositionKnob;
		public float ArmNormalizedPosition => InputModel.NormalizedPosition;
		public float NormalizedWaterLevel => _water.NormalizedWaterLevel;

		public bool IsArmPressed => InputModel.IsArmPressed;
		
		public bool IsTutorialZones { set => _water.IsTutorialZones = value; }

		public bool IsTutorialProgress { set => _bar.IsTutorialProgress = value; }

		public bool IsTutorialPrediction { get; set; }

		public bool IsTutorialWaterMoving { get; set; }

		public bool IsTutorialStopped { get; private set; }

		/// <summary>
		/// Activating sets water and jet colour from the target ingredient, resets bar, arm and
		/// water, and restarts the instruction timer before the start event. Deactivating resets
		/// only the water and the tutorial pause.
		/// </summary>
		public override void SetActive(bool active)
		{
			base.SetActive(active);
			InputModel.SetActive(active);
			_inputController.SetActive(active);

			if (active)
			{
				Color waterColor = GetWaterColor(TargetIngredient.Id);
				_water.SetWaterColor(waterColor);
				_bar.SetJetColor(waterColor);
				
				_bar.Reset();
				_inputController.Reset();
				_water.Reset();
				
				ResetInstructionTimer();
				_machineGameComplete.SendStartEvent();
			}
			else
			{
				_water.Reset();
				IsTutorialStopped = false;
				
				_machineGameComplete.SendEndEvent(MachineType);
			}
		}

		/// <summary>
		/// Resumes after a tutorial pause. The water is tweened to the band centre over the arm's
		/// predicted return time from PredictZone. IsTutorialWaterMoving stops arm-driven water
		/// updates until the arm's return tween ends.
		/// </summary>
		public void TutorialSendArmBack()
		{
			IsTutorialStopped = false;
			_inputController.SendArmBack();
			DOTween.To(() => _water.NormalizedWaterLevel, wl => _water.TutorialSetWaterLevel(wl),
					_water.NormalizedLevelY.Value, _tutorialArmBackTime);
			
			IsTutorialWaterMoving = true;
		}

		public override void Reset()
		{
			base.Reset();
			_bar.Reset();
		}

		public override void Update()
		{
			base.Update();
			
			if (!IsActive)
			{
				return;
			}
			
			CheckInstructionsDelay();
			_inputController.Update();
		}

		public override void LateUpdate()
		{
			base.LateUpdate();

			if (!IsActive)
			{
				return;
			}

			if (IsTutorialPrediction)
			{
				// Prediction runs before the arm's late update, so it sees the arm position from
				// before any return begins.
				PredictZone();
			}
			
			_inputController.LateUpdate();
			_bar.LateUpdate();

			HandleStoppedInput();

			// The end of a water dump is what reopens input after scoring.
			if (_water.IsDumpTweenComplete)
			{
				InputModel.SetInputBlocked(false);
			}
			
			// The arm reached the top: input is blocked and the current zone is scored. Progress
			// becomes a fraction, so a bar of 6 out of 10 gives 0.6.
			if (InputModel.IsArmTweenComplete)
			{
				InputModel.SetInputBlocked(true);
				_bar.UpdateProgress(_water.WaterZone);
				Progress = _bar.Progress / _bar.MaxValue;
				
				IsTutorialWaterMoving = false;
			}
			else if (!IsTutorialWaterMoving && !IsTutorialStopped)
			{
				// Otherwise the water rises in step with how far down the arm is.
				_water.UpdateWaterZone(InputModel.NormalizedPosition);
			}

			_water.LateUpdate();
			// A finished bar animation, or the instant flag for a zero step, starts the water
			// dump.
			if (_bar.IsBarTweenComplete)
			{
				_water.DumpWater();
			}
			
			LateUpdated();
		}

		public void SetInputBlocked(bool isBlocked)
		{
			InputModel.SetInputBlocked(isBlocked);
		}

		#region Unperformed

		protected override int GetNextInstructionIdex()
		{
			return 0;
		}

		#endregion

		/// <summary>
		/// CookedIngredients is cleared every late update and set only while the bar is full and
		/// its animation has ended.
		/// </summary>
		private void LateUpdated()
		{
			CookedIngredients = null;
			
			if (!IsActive)
			{
				return;
			}

			if (_bar.IsCompleted())
			{
				CookedIngredients = TargetIngredients;
			}
		}

		/// <summary>
		/// Outside the tutorial, a stopped arm goes straight back. In tutorial prediction, the arm
		/// goes back only if the predicted zone is Red; otherwise the game pauses until
		/// TutorialSendArmBack.
		/// </summary>
		private void HandleStoppedInput()
		{
			if (!InputModel.IsArmStopped || IsTutorialStopped)
			{
				return;
			}

			if (!IsTutorialPrediction)
			{
				_inputController.SendArmBack();

				return;
			}

			if (_predictedZone == DrinksWaterZone.Red)
			{
				_inputController.SendArmBack();

				return;
			}
			
			IsTutorialStopped = true;
		}

		/// <summary>
		/// Estimates the level once the arm returns. Return time is pos /
		/// ArmBackVelocityNormalized, and the arm falls linearly to 0, so the area is pos * time /
		/// 2. With pos 0.8 and velocity 0.4 that is 2 s and 0.8, and a coefficient of 0.25 gives a
		/// rise of 0.2. This mirrors UpdateWaterZone's per-frame sum.
		/// </summary>
		private void PredictZone()
		{
			if (InputModel.IsGoingBack || InputModel.IsInputBlocked)
			{
				return;
			}
			
			float pos = InputModel.NormalizedPosition;
			float waterLevel = _water.NormalizedWaterLevel;

			_tutorialArmBackTime = pos / _configDrinks.ArmBackVelocityNormalized;

			float newWaterLevel;
			float averageArmNormalizedPosition = pos * _tutorialArmBackTime / 2f;
			float waterDelta = averageArmNormalizedPosition * _configDrinks.ArmToWaterCoeff;

			newWaterLevel = waterLevel + waterDelta;

			_predictedZone = _water.GetZoneForWaterLevel(newWaterLevel + PredictionError);
			
			// If the predicted level reaches the band centre, the arm is paused rather than
			// letting the water climb further.
			if (newWaterLevel >= _water.NormalizedLevelY.Value)
			{
				IsTutorialStopped = true;
			}
		}

		/// <summary>
		/// A missing colour entry is logged and shown as magenta instead of throwing.
		/// </summary>
		private Color GetWaterColor(IngredientId ingridient)
		{
			var data = _configDrinks.WaterColors.FirstOrDefault(x => x.Ingridient == ingridient);
			if (data != null)
			{
				return data.Color;
			}
			
			Debug.LogError($"There is no color for ingridient {ingridient}");

			return Color.magenta;
		}
	}
}
