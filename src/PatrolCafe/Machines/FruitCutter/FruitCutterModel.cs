/*
 * Runs the fruit-cutting mini game: SetRecipe gives each bound fruit the target ingredient, picks
 * a random set of slices across the fruits and a random mark width. Laser commands and the on-mark
 * query are passed out as events, and a subscriber is expected to act on them and set the laser
 * flags. Each finished cut moves the shared ProgressBarModel forward and drops that slice from the
 * list. Update copies the bar's animated visible progress into Progress and marks the target
 * ingredient cooked once it is full. Activation and deactivation send start and end statistics
 * events, and deactivation also resets every selected slice.
 */
using System;
using System.Collections.Generic;
using DRARITEC.Audio;
using PatrolCafe.Config;
using PatrolCafe.Config.Stickes;
using PatrolCafe.Kitchen;
using PatrolCafe.Orders;
using PatrolCafe.Statistics;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Machines.FruitCutter
{
	public class FruitCutterModel : BaseMachineModel
	{
		public event Action Starting;
		public event Action Finished;
		public event Action StartLaserAction;
		public event Action StopLaserAction;
		public event Action UpdateIsLaserOnMark;
		public event Action SetDeferredStartAction;
		public event Action PlayStartingAnimationAction;

		private readonly MachineGameCompleteStatisticksEventHandler _machineGameComplete;
		private readonly List<FruitModel> _models;
		private readonly ProgressBarModel _progressBarModel;
		private readonly ConfigFruitCutter _config;

		private List<ISlice> _slices;
		private float _instructionsStartDelay;

		public Vector3 BtnPosition { get; set; }
		public bool IsLaserOnMark { get; set; }
		public bool IsLaserStartCutting { get; set; }
		public bool IsLaserCutting { get; set; }

		protected override bool IsReplicasCanPlaying
		{
			get { return true; }
		}

		protected override float InstructionsDelay
		{
			get { return _config.InstructionsDelay; }
		}

		protected override float InstructionsStartDelay
		{
			get { return _config.InstructionsStartDelay; }
		}

		protected override bool IsInstructionTimerNeedReset
		{
			// The instruction timer counts as needing a reset while the laser is cutting or has
			// just started a cut.
			get { return IsLaserCutting || IsLaserStartCutting; }
		}

		public override MachineTypes MachineType
		{
			get { return MachineTypes.Machine3_FruitCutter; }
		}

		public IEnumerable<ISlice> Slices
		{
			get { return _slices; }
		}

		public float SliceMarkWidth { get; private set; }

		public FruitCutterModel(
			ConfigFruitCutter config,
			IFruitBinder fruitBinder,
			ProgressBarModel progressBarModel,
			ConfigIngredients configIngredients,
			ITimeProvider timeProvider,
			ConfigStickers configStickers,
			ConfigGirlsKitchen configGirlsKitchen,
			MachineGameCompleteStatisticksEventHandler machineGameComplete)
			: base(configIngredients, timeProvider, configStickers, configGirlsKitchen)
		{
			_machineGameComplete = machineGameComplete;
			_config = config;
			// The bound fruit list is fetched once, and its size controls how the slice count is
			// spread in SelectRandomSlices.
			_models = fruitBinder.Bind();
			_progressBarModel = progressBarModel;
			Instructions = new[] { Sound.FruitCutterInstruction };
		}

		public override void Update()
		{
			base.Update();

			_progressBarModel.Update();

			// Cleared every frame, so a true value set from outside lasts only until the next
			// Update.
			IsLaserStartCutting = false;

			if (IsActive)
			{
				UpdateProgress();
				CheckInstructionsDelay();
			}
		}

		public override void SetActive(bool active)
		{
			base.SetActive(active);

			if (active)
			{
				CookedIngredients = null;

				Notify(Starting);
				ResetInstructionTimer();

				_machineGameComplete.SendStartEvent();
			}
			else
			{
				Notify(Finished);

				if (_slices != null)
				{
					// _slices stays null until the first SetRecipe, so deactivating before any
					// recipe skips the reset.
					_slices.ForEach(s => s.ResetToDefaults());
				}

				_machineGameComplete.SendEndEvent(MachineType);
			}
		}

		public override void Reset()
		{
			base.Reset();
			_progressBarModel.Progress = 0;
		}

		public override void SetRecipe(IKitchenRecipe recipe)
		{
			base.SetRecipe(recipe);

			foreach (var model in _models)
			{
				model.SetIngredient(TargetIngredient.Id);
			}

			SelectRandomSlices();

			// The float overload of Random.Range can return either bound, so the width may equal
			// MinMarkWidth or MaxMarkWidth.
			SliceMarkWidth = UnityEngine.Random.Range(_config.MinMarkWidth, _config.MaxMarkWidth);
		}

		public ISlice FindNearestSlice(float position)
		{
			// Linear scan by absolute distance; on a tie the earlier slice is kept, and an empty
			// list returns null.
			float distance = float.MaxValue;
			ISlice nearest = null;

			foreach (var slice in _slices)
			{
				float d = Mathf.Abs(slice.Position - position);
				if (d < distance)
				{
					nearest = slice;
					distance = d;
				}
			}

			return nearest;
		}

		public void CutFinished(ISlice slice)
		{
			// Each cut closes a 1/remaining share of the gap to 1, so the last slice always fills
			// the bar. For example, with 4 slices the bar goes 0.25, then 0.25+0.75/3=0.5, then
			// 0.75, then 0.75+0.25/1=1. This needs the count taken before Remove.
			_progressBarModel.Progress += (1 - _progressBarModel.Progress) / _slices.Count;
			_slices.Remove(slice);
			IsLaserCutting = false;
		}

		public void SetDeferredStart()
		{
			Notify(SetDeferredStartAction);
		}

		public void StartLaser()
		{
			Notify(StartLaserAction);
		}

		public void StopLaser()
		{
			Notify(StopLaserAction);
		}

		public bool GetIsLaserOnMark()
		{
			// The event gives a subscriber the chance to refresh IsLaserOnMark before it is read;
			// with no subscriber the last stored value comes back.
			Notify(UpdateIsLaserOnMark);
			return IsLaserOnMark;
		}

		public void PlayStartingAnimation()
		{
			Notify(PlayStartingAnimationAction);
		}

		public void OnDeclineCut()
		{
			// Moves the instruction timer to now, which pushes back the next instruction after a
			// rejected cut.
			UpdateInstructionsTimer();
		}

		protected override int GetNextInstructionIdex()
		{
			return 0;
		}

		private void SelectRandomSlices()
		{
			_slices = new List<ISlice>();
			// The int overload of Random.Range excludes its max, so count falls in [MinSlices,
			// MaxSlices-1].
			int count = UnityEngine.Random.Range(_config.MinSlices, _config.MaxSlices);

			for (int i = 0; i < _models.Count; i++)
			{
				// Spreads the remaining count over the remaining fruits, rounding half up. For
				// example, 5 over 3 fruits gives round(1.67)=2, then round(3/2)=2, then 1. A share
				// of two or more still adds exactly two slices.
				int segmentCount = (int)((float)count / (_models.Count - i) + 0.5f);
				count -= segmentCount;

				if (segmentCount == 0) continue;

				if (segmentCount == 1)
				{
					int index = UnityEngine.Random.Range(0, _models[i].Slices.Length);
					_slices.Add(_models[i].Slices[index]);
				}
				else
				{
					// One index comes from the lower half of the fruit's slices and one from the
					// upper half, so the two picks differ when the fruit has at least two slices.
					int border = _models[i].Slices.Length / 2;

					int index = UnityEngine.Random.Range(0, border);
					_slices.Add(_models[i].Slices[index]);

					int anotherIndex = UnityEngine.Random.Range(border, _models[i].Slices.Length);
					_slices.Add(_models[i].Slices[anotherIndex]);
				}
			}
		}

		private void Notify(Action evnt)
		{
			if (evnt != null)
			{
				evnt();
			}
		}

		private void UpdateInstructionsTimer()
		{
			InstructionsTimer = _timeProvider.Now;
		}

		private void UpdateProgress()
		{
			Progress = _progressBarModel.VisibleProgress;

			// Cooking is only marked done once the animated bar shows exactly full, not at the
			// moment of the last cut.
			if (Progress == 1f)
			{
				CookedIngredients = new List<Ingredient>() { TargetIngredient };
			}
		}
	}
}
