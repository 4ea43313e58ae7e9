/*
 * Runs the mixer minigame. While active, Update drops a random ingredient into the ingredients
 * model whenever the spawn interval has passed. LateUpdate turns input delta into divider
 * rotation, then scores the drop results that the ingredients model reports. A target result with
 * IsLeft set raises the score up to the win count. Any other result plays the error sound and,
 * when on the left, lowers the score, but never below zero. Progress is score divided by win
 * count, and the round ends itself through SetActive(false) once the win count is reached and the
 * shown progress hits 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.Audio;
using DRARITEC.Generic.Extensions;
using PatrolCafe.Config;
using PatrolCafe.Gravity;
using PatrolCafe.Kitchen;
using PatrolCafe.Statistics;
using PatrolCafe.Time;
using UnityEngine;
using Random = UnityEngine.Random;

namespace PatrolCafe.Machines.Mixer
{
	public class MixerModel : BaseMachineModel
	{
		private const Sound MixerLatchSound = Sound.MixerLatch;
		private const Sound MixerStartWorkSound = Sound.MixerStartWork;
		private const Sound MixerWorkSound = Sound.MixerWork;
		private const Sound CorrectSound = Sound.Correct;
		private const Sound ErrroSound = Sound.Error;

		private readonly MachineGameCompleteStatisticksEventHandler _machineGameComplete;
		private readonly MixerInputModel _input;
		private readonly MixerDividerModel _mixerDivider;
		private readonly GravitySetter _gravitySetter;
		private readonly ConfigMixer _configMixer;
		private readonly MixerIngredientsModel _mixerIngredientsModel;

		/// <summary>
		/// Set on activation and after each automatic drop, so the first drop comes one spawn
		/// interval after the start.
		/// </summary>
		private DateTime _timeLastIngredientDroped;
		
		private bool _isPreviousIngredientTarget;
		private bool _previousIngredientSide;
		/// <summary>
		/// Counts GetRandomSide calls since the last forced flip, whichever side each call
		/// returned; SetActive does not reset it, so it carries over between rounds.
		/// </summary>
		private int _previousIngredientSideCount;
		/// <summary>
		/// Counts GetRandomIngredientId calls since the last forced choice; the
		/// IsPreviousIngredientTarget setter also writes it.
		/// </summary>
		private int _previousIngredientIdCount;
		/// <summary>
		/// Kept between 0 and CorrectIngredientForWinCount by LateUpdated.
		/// </summary>
		private int _currentScore;
		
		/// <summary>
		/// Filled by SetNonTargetIngredient and cleared on deactivation; GetRandomIngredientId
		/// picks from it.
		/// </summary>
		private List<Ingredient> _nonTargetIngredients;
		private IngredientId _lastIngredientId;
		
		public MixerModel(MixerInputModel input, MixerDividerModel mixerDivider, GravitySetter gravitySetter
			, ConfigMixer configMixer, ITimeProvider timeProvider, MixerIngredientsModel mixerIngredientsModel
			, ConfigIngredients configIngredients, PatrolCafe.Config.Stickes.ConfigStickers configStickers
			, ConfigGirlsKitchen configGirlsKitchen, MachineGameCompleteStatisticksEventHandler machineGameComplete)
			: base(configIngredients, timeProvider, configStickers, configGirlsKitchen)
		{
			_machineGameComplete = machineGameComplete;
			_input = input;
			_mixerDivider = mixerDivider;
			_gravitySetter = gravitySetter;
			_configMixer = configMixer;
			_mixerIngredientsModel = mixerIngredientsModel;

			_nonTargetIngredients = new List<Ingredient>();

			Instructions = new[] {Sound.MixerInstruction};
		}

		public Vector3[] BowlPositions { get; set; }
		public Vector3 ProgressIndicatorPosition { get; set; }
		public Vector3 DividerPosition
		{
			get { return _mixerDivider.Position; }
		}

		public bool IsActing { get; private set; }
		public bool IsIngredientSideLeft { get; private set; }
		public bool IsStartAnimationEnded { get; set; }
		public bool CanDropIngredients { get; set; }
		public bool HasAnyIngredientsDroped
		{
			get { return _mixerIngredientsModel.IsAnyIngredientDroped; }
		}
		public bool IsRightIngredient
		{
			get { return _mixerIngredientsModel.IsRightIngredient; }
		}
		public bool IsWrongIngredient
		{
			get { return _mixerIngredientsModel.IsWrongIngredient; }
		}
		public bool IsLeftBowl
		{
			get { return _mixerIngredientsModel.IsLeftBowl; }
		}

		protected override bool IsReplicasCanPlaying
		{
			get { return true; }
		}
		protected override float InstructionsDelay
		{
			get { return _configMixer.InstructionsDelay; }
		}
		protected override float InstructionsStartDelay
		{
			get { return _configMixer.InstructionsStartDelay; }
		}
		protected override bool IsInstructionTimerNeedReset
		{
			get { return _input.IsValueChanged; }
		}
		public override MachineTypes MachineType
		{
			get { return MachineTypes.Machine6_Mixer; }
		}

		/// <summary>
		/// Counts repeated assignments of the same value and restarts at 1 on a change, e.g. false,
		/// false, true gives 2 then 1 when the previous value was false.
		/// </summary>
		public bool IsPreviousIngredientTarget
		{
			get { return _isPreviousIngredientTarget; }
			set
			{
				if(_isPreviousIngredientTarget == value)
				{
					++_previousIngredientIdCount;
				}
				else
				{
					_previousIngredientIdCount = 1;
				}

				_isPreviousIngredientTarget = value;
			}
		}
		
		public override void SetActive(bool active)
		{
			base.SetActive(active);

			if(active)
			{
				_machineGameComplete.SendStartEvent();

				CanDropIngredients = true;
				// Cleared on start; only a won round sets it again, in LateUpdated.
				CookedIngredients = null;

				// The side is chosen once per activation, and the ingredients model is told which
				// side holds the target.
				IsIngredientSideLeft = GetRandomSide();
				_mixerIngredientsModel.IsTargetIngredientLeft = IsIngredientSideLeft;
				
				_timeLastIngredientDroped = _timeProvider.Now;

				_gravitySetter.SetGravity(_configMixer.GravitySettings);

				// The count is forced to 0 right after the setter, so whatever the setter did to
				// it is overwritten.
				IsPreviousIngredientTarget = false;
				_previousIngredientIdCount = 0;
				_currentScore = 0;

				_mixerIngredientsModel.TargetIngredient = TargetIngredient;

				MixerLatchSound.Play();
				MixerStartWorkSound.Play();
				
				ResetInstructionTimer();
			}
			else
			{
				_machineGameComplete.SendEndEvent(MachineType);

				IsActing = false;
				// On deactivation the acting flag, the ingredients model, gravity and the
				// non-target list are all reset.
				_mixerIngredientsModel.Reset();

				_gravitySetter.SetStandardGravity();

				_nonTargetIngredients.Clear();
				MixerLatchSound.Stop();
				MixerWorkSound.FadeSound(1f,0f,0.5f,true,true);
			}
		}

		public override void Reset()
		{
			base.Reset();

			Progress = 0f;
		}

		public override void Update()
		{
			base.Update();

			if(!IsActive)
				return;

			_input.Update();
			_mixerDivider.Update();

			CheckInstructionsDelay();

			// At most one drop per Update, and the timer restarts from Now, not from the interval
			// boundary; e.g. with a 2s interval the drop comes on the first frame past 2s.
			double timeSinceLastDrop = _timeProvider.Now.Subtract(_timeLastIngredientDroped).TotalSeconds;
			if(timeSinceLastDrop > _configMixer.IngredientSpawnInterval)
				DropIngredient();

			_mixerIngredientsModel.Update();
		}
		public override void LateUpdate()
		{
			base.LateUpdate();
			
			_input.LateUpdate();

			// Delta is negated, clamped to plus or minus DeviderVelocityMax, then scaled; e.g.
			// delta 5, max 3, sensitivity 2 gives -3 * 2 = -6.
			_mixerDivider.AddRotationValue(Mathf.Clamp(-_input.Delta, -_configMixer.DeviderVelocityMax, _configMixer.DeviderVelocityMax) * _configMixer.Sensitivity);
			_mixerDivider.LateUpdate();

			// Scoring runs after input and divider have finished their LateUpdate for this frame.
			LateUpdated();
		}

		public void StartAnimation()
		{
			IsActing = true;
		}
		/// <summary>
		/// Drops the target directly, bypassing the spawn timer, CanDropIngredients and the run
		/// counters.
		/// </summary>
		public void DropTargetIngredient()
		{
			_mixerIngredientsModel.DropIngredient(TargetIngredient.Id);
		}

		protected override void SetNonTargetIngredient()
		{
			// The candidates are ingredients of the target's machine type, excluding the target
			// object by reference.
			IEnumerable<Ingredient> nonTargetIngredients = _configIngredients.IngredientsOfMachine(TargetIngredient.MachineType).Where(i => !ReferenceEquals(i, TargetIngredient));
			// Shuffles by a random key and keeps IngredientVariants - 1 items, so together with
			// the target there are at most IngredientVariants kinds. There are fewer if the
			// machine has fewer ingredients.
			_nonTargetIngredients = nonTargetIngredients.OrderBy(t => Random.value).Take(_configMixer.IngredientVariants - 1).ToList();
		}

		/// <summary>
		/// There is only one instruction, the one set in the constructor, so the index is always 0.
		/// </summary>
		protected override int GetNextInstructionIdex()
		{
			return 0;
		}

		private void LateUpdated()
		{
			// The ingredients model advances even when inactive; only the scoring below needs the
			// machine active.
			_mixerIngredientsModel.LateUpdate();
			
			if(!IsActive)
				return;

			// With a win count of 5: a target on the left adds 1, up to 5. A target on the right
			// changes nothing. A non-target on the left subtracts 1, but not below 0. A non-target
			// on the right only plays the error sound.
			foreach(MixerIngredientResult nextIngredientDrop in _mixerIngredientsModel.Results)
			{
				if(nextIngredientDrop.Id == TargetIngredient.Id)
				{
					if(nextIngredientDrop.IsLeft)
					{
						if(_currentScore < _configMixer.CorrectIngredientForWinCount)
						{
							++_currentScore;
							
							CorrectSound.Play();
						}
					}
				}
				else
				{
					ErrroSound.Play();
					
					if(nextIngredientDrop.IsLeft)
					{
						if(_currentScore > 0)
							--_currentScore;
					}
				}

				// E.g. a score of 3 with a win count of 5 gives Progress 0.6.
				Progress = (float)_currentScore / _configMixer.CorrectIngredientForWinCount;
			}


			// The first point starts acting, and fades in the work sound unless it is already
			// playing.
			if(!IsActing && _currentScore > 0)
			{
				IsActing = true;

				if(!MixerWorkSound.IsPlaying())
				{
					MixerWorkSound.FadeSound(0f, 1f, 0.5f,false);
					MixerWorkSound.Play();
				}
			}

			// Winning also waits for ActualViewingProgress to equal exactly 1, so the round ends
			// only after the displayed progress has caught up.
			if(_currentScore >= _configMixer.CorrectIngredientForWinCount && ActualViewingProgress == 1f)
			{
				CookedIngredients = TargetIngredients;

				SetActive(false);
			}
		}

		private void DropIngredient()
		{
			// When drops are disabled the timer is not reset, so a drop fires on the first Update
			// after CanDropIngredients turns true again.
			if(!CanDropIngredients)
				return;

			_mixerIngredientsModel.DropIngredient(GetRandomIngredientId());
			_timeLastIngredientDroped = _timeProvider.Now;
		}

		private IngredientId GetRandomIngredientId()
		{
			IngredientId id;
			
			// With a max of 3, calls at counts 0, 1 and 2 are a 50/50 pick between target and
			// non-target. The fourth call is forced, and the count then restarts at 1.
			if(_previousIngredientIdCount < _configMixer.SameIngredientInARowCountMax)
			{
				bool isTargetIngredient = Random.value < .5;
				
				id = isTargetIngredient ? TargetIngredient.Id : _nonTargetIngredients.RandomElement().Id;
			}
			else
			{
				// A forced pick alternates: after a target it takes a non-target, and after a
				// non-target it takes the target.
				if(_lastIngredientId == TargetIngredient.Id)
				{
					// With a single non-target it is used directly; otherwise one is picked at
					// random among those whose id differs from the last id.
					id = _nonTargetIngredients.Count() == 1
						? _nonTargetIngredients.First().Id
						: _nonTargetIngredients.Where(i => i.Id != _lastIngredientId).RandomElement().Id;
				}
				else
				{
					id = TargetIngredient.Id;
				}
				
				_previousIngredientIdCount = 0;
			}
			
			++_previousIngredientIdCount;
			_lastIngredientId = id;
			
			return id;
		}

		private bool GetRandomSide()
		{
			bool side;
			
			// This check uses <=, unlike the ingredient counter. With a max of 2, calls at counts
			// 0, 1 and 2 are random, and the fourth call is forced to the opposite side.
			if(_previousIngredientSideCount <= _configMixer.SameSideInARowCountMax)
			{
				side = Random.value < .5;
			}
			else
			{
				side = !_previousIngredientSide;
				
				_previousIngredientSideCount = 0;
			}
			
			++_previousIngredientSideCount;
			_previousIngredientSide = side;
			
			return side;
		}
	}
}
