/*
 * Runs the dispenser minigame. While it is active, the cup follows input, ingredients drop from
 * free pipes at a fixed interval, and correct catches reported by the ingredients model add up
 * into Progress. Activation sets gravity, statistics, the drop timer and the ingredients model's
 * target; deactivation restores standard gravity and resets the ingredients model, and both paths
 * reset the cup. Update drives the cup, input, instruction timing, drops and ingredients in that
 * order. LateUpdate then counts results and ends the game once enough correct catches are in and
 * the displayed progress has reached 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.Audio;
using DRARITEC.Generic;
using DRARITEC.Generic.Extensions;
using PatrolCafe.Config;
using PatrolCafe.Config.Stickes;
using PatrolCafe.Gravity;
using PatrolCafe.Kitchen;
using PatrolCafe.Orders;
using PatrolCafe.Statistics;
using PatrolCafe.Time;
using UnityEngine;
using Random = UnityEngine.Random;

namespace PatrolCafe.Machines.Dispenser
{
    public class DispenserModel : BaseMachineModel
    {
        private readonly MachineGameCompleteStatisticksEventHandler _machineGameComplete;
        private readonly DispenserInputModel _input;
        private readonly ConfigDispenser _configDispenser;
        private readonly DispenserIngredientsModel _dispenserIngredientsModel;
        private readonly DispenserCupModel _dispenserCup;
        private readonly GravitySetter _gravitySetter;

        private DateTime _timeLastIngredientDroped;
        /// <summary>
        /// Number of correct catches since activation.
        /// </summary>
        private int _correctIngredients;
        /// <summary>
        /// _ingredientRepeatTime and _lastIngredient limit how often the same ingredient repeats in
        /// GetRandomIngredientId.
        /// </summary>
        private int _ingredientRepeatTime;
        private IngredientId _lastIngredient;
        /// <summary>
        /// Distractors for the current recipe, built in SetRecipe.
        /// </summary>
        private List<Ingredient> _nonTargetIngredients;
        private float _instructionsStartDelay;

        public DispenserModel(DispenserInputModel input, ConfigDispenser configDispenser, ITimeProvider timeProvider,
            DispenserIngredientsModel dispenserIngredientsModel, ConfigIngredients configIngredients,
            DispenserCupModel dispenserCup, GravitySetter gravitySetter,
            ConfigStickers configStickers, ConfigGirlsKitchen configGirlsKitchen,
            MachineGameCompleteStatisticksEventHandler machineGameComplete)
            : base(configIngredients, timeProvider, configStickers, configGirlsKitchen)
        {
            _machineGameComplete = machineGameComplete;
            _input = input;
            _configDispenser = configDispenser;
            _dispenserIngredientsModel = dispenserIngredientsModel;
            _dispenserCup = dispenserCup;
            _gravitySetter = gravitySetter;

            Instructions = new[] { Sound.DispenserInstruction };

            CanDropIngredients = true;
        }

        public Vector3 CatcherPosition => _dispenserCup.Position;
        public Vector3 IndicatorPosition { get; set; }
        public Vector3 FirstDropedIngredientPosition => _dispenserIngredientsModel.FirstDropedIngredient;
        public bool IsCheckIndicatorActive => _dispenserIngredientsModel.IsCheckIndicatorActive;
        public bool IsCorrectLastIngredient => _dispenserIngredientsModel.IsCorrectLastIngredient;
        public bool IsIngredientDropInitialized => _dispenserIngredientsModel.IsIngredientDropInitialized;
        public bool IsAnyIngredientsDroped => _dispenserIngredientsModel.IsAnyIngredientDroped;
        /// <summary>
        /// Gates timed drops only, since DropTargetIngredient ignores it; deactivation sets it back
        /// to true.
        /// </summary>
        public bool CanDropIngredients { get; set; }

        public float AdditionalDrag
        {
            set => _dispenserIngredientsModel.AdditionalDrag = value;
        }

        protected override bool IsReplicasCanPlaying => true;
        protected override float InstructionsDelay => _configDispenser.InstructionsDelay;
        protected override float InstructionsStartDelay => _configDispenser.InstructionsStartDelay;
        /// <summary>
        /// The instruction timer keeps restarting while the player is moving the cup.
        /// </summary>
        protected override bool IsInstructionTimerNeedReset => _input.IsValueChanging;
        public override MachineTypes MachineType => MachineTypes.Machine4_Dispenser;

        private const Sound DragAndDropSound = Sound.DispenserDragAndDropCup;

        /// <summary>
        /// Distractors are built after the base has chosen the target, because the filter leaves
        /// the target ingredients out.
        /// </summary>
        public override void SetRecipe(IKitchenRecipe recipe)
        {
            base.SetRecipe(recipe);
            SetNonTargetIngredients();
        }

        /// <summary>
        /// Deactivation also runs from LateUpdated on a win, sending the end event with this
        /// machine type.
        /// </summary>
        public override void SetActive(bool active)
        {
            base.SetActive(active);

            if (active)
            {
                _machineGameComplete.SendStartEvent();

                // Clears CookedIngredients so a result from an earlier session is not reported.
                CookedIngredients = null;
                _gravitySetter.SetGravity(_configDispenser.GravitySettings);
                // Restarting the drop timer delays the first timed drop by one full
                // IngredientSpawnInterval.
                _timeLastIngredientDroped = _timeProvider.Now;
                _correctIngredients = 0;
                _dispenserIngredientsModel.SetTargetIngredient(TargetIngredient);
                DragAndDropSound.Play();
                ResetInstructionTimer();
            }
            else
            {
                _machineGameComplete.SendEndEvent(MachineType);

                CanDropIngredients = true;
                _gravitySetter.SetStandardGravity();
                _dispenserIngredientsModel.Reset();
                DragAndDropSound.Stop();
            }

            _dispenserCup.DoReset();
            _dispenserCup.SetIsActive(active);
        }

        public override void Reset()
        {
            base.Reset();
            Progress = 0;
        }

        public override void Update()
        {
            base.Update();
            // The cup is updated even while inactive; everything after the check runs only while
            // active.
            _dispenserCup.Update();

            if (!IsActive)
            {
                return;
            }

            // Reads the input delta before _input.Update() runs for this frame.
            _dispenserCup.SetDisplacment(_input.Delta);
            _input.Update();
            CheckInstructionsDelay();
            // Example: with an interval of 1.5 s and the last drop at 10.0 s, drops are tried from
            // 11.5 s on. A skipped drop does not reset the timer, so a drop is tried every frame
            // until one succeeds.
            if (_timeProvider.Now.Subtract(_timeLastIngredientDroped).TotalSeconds >=
                _configDispenser.IngredientSpawnInterval)
            {
                DropIngredient();
            }
            _dispenserIngredientsModel.Update();
        }

        public override void LateUpdate()
        {
            // The base clears IsReset first, then input and cup finish their frame, and only then
            // are results counted.
            base.LateUpdate();
            _input.LateUpdate();
            _dispenserCup.LateUpdate();
            LateUpdated();
        }

        /// <summary>
        /// Drops the target at once when a pipe is free, ignoring CanDropIngredients and the spawn
        /// timer and leaving the timer unchanged.
        /// </summary>
        public void DropTargetIngredient()
        {
            if (!_dispenserIngredientsModel.HasFreePipe)
            {
                return;
            }
            _dispenserIngredientsModel.DropIngredient(TargetIngredient.Id);
        }

        protected override int GetNextInstructionIdex()
        {
            // у дисп всего одна инструкция, никакую другую запускать не надо как у других машин.
            return 0;
        }

        /// <summary>
        /// Correct results add to the count each frame. Progress is recomputed only while it is
        /// below 1: with CorrectIngredientForWinCount at 5, three correct catches give 0.6. The
        /// game ends only when the count reaches the target and ActualViewingProgress, set from
        /// outside, is exactly 1, so completion waits for the displayed progress to catch up.
        /// </summary>
        private void LateUpdated()
        {
            _dispenserIngredientsModel.LateUpdate();

            if (!IsActive)
            {
                return;
            }

            _correctIngredients += _dispenserIngredientsModel.Results.Count(r => r.IsCorrect);
            if (_correctIngredients <= 0)
            {
                return;
            }

            if (Progress < 1.0f)
            {
                Progress = _correctIngredients / (float)_configDispenser.CorrectIngredientForWinCount;
            }

            if (_correctIngredients >= _configDispenser.CorrectIngredientForWinCount &&
                ActualViewingProgress == 1.0f)
            {
                CookedIngredients = TargetIngredients;
                SetActive(false);
            }
        }

        /// <summary>
        /// Shuffles this machine's ingredients, other than the targets, by sorting them on random
        /// keys and keeps the first IngredientVariance of them, or fewer if fewer exist.
        /// </summary>
        private void SetNonTargetIngredients()
        {
            _nonTargetIngredients = _configIngredients.Ingredients
                .Where(
                    i => i.MachineType == MachineType && TargetIngredients.All(target => target.Id != i.Id))
                .OrderBy(t => Random.value)
                .Take(_configDispenser.IngredientVariance)
                .ToList();
        }

        /// <summary>
        /// Skips the drop, and leaves the timer unchanged, when no pipe is free or dropping is
        /// disabled.
        /// </summary>
        private void DropIngredient()
        {
            if (!_dispenserIngredientsModel.HasFreePipe || !CanDropIngredients)
            {
                return;
            }
            _dispenserIngredientsModel.DropIngredient(GetRandomIngredientId());
            _timeLastIngredientDroped = _timeProvider.Now;
        }

        /// <summary>
        /// Picks the target or a random distractor with equal odds. The repeat counter grows on
        /// each pick that equals the previous one and is cleared only by a forced switch, so it
        /// counts repeats since the last switch, not an unbroken run. Example: with
        /// IngredientMaxRepeatingCount 2, the third counted repeat returns the other kind instead
        /// (a distractor if the last pick was the target, otherwise the target) and records that as
        /// the last pick.
        /// </summary>
        private IngredientId GetRandomIngredientId()
        {
            IngredientId id;

            var isCorrect = Random.value < 0.5f;
            if (isCorrect)
            {
                id = TargetIngredient.Id;
            }
            else
            {
                id = _nonTargetIngredients.RandomElement().Id;
            }

            if (id == _lastIngredient)
            {
                _ingredientRepeatTime++;
            }

            if (_ingredientRepeatTime > _configDispenser.IngredientMaxRepeatingCount)
            {
                _ingredientRepeatTime = 0;
                return _lastIngredient = _lastIngredient == TargetIngredient.Id
                    ? _nonTargetIngredients.Where(i => i.Id != _lastIngredient).RandomElement().Id
                    : TargetIngredient.Id;
            }
            _lastIngredient = id;
            return _lastIngredient;
        }
    }
}
