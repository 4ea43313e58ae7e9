/*
 * Game logic of the freezer machine: ingredients ride a conveyor, a claw drops on a button press,
 * and each correct result from the ingredients model moves progress toward a win. SetActive(true)
 * prepares a round and, unless a deferred start was requested, starts the conveyor, ingredient
 * motion and spawning; a win or SetActive(false) ends it. Update advances the ingredients model,
 * the conveyor and the claw delay, and spawns ingredients at random intervals. LateUpdate turns a
 * recorded click into a pending claw action and counts correct results. The claw cycles Default →
 * MoveDown → MoveUp → Default, with FreezerController calling MoveDown or MoveUp each frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.Audio;
using DRARITEC.Generic.Extensions;
using JetBrains.Annotations;
using PatrolCafe.Config;
using PatrolCafe.Config.Stickes;
using PatrolCafe.Kitchen;
using PatrolCafe.Statistics;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Machines.Freezer
{
    public class FreezerModel : BaseMachineModel
    {
        protected FreezerModel(
            ConfigFreezer configFreezer,
            ITimeProvider timeProvider,
            ConfigIngredients configIngredients,
            FreezerTrailController freezerTrailController,
            FreezerIngredientsModel freezerIngredientsModel,
            FreezerItemIngredientIndicator freezerItemIngredientIndicator,
            ConfigStickers configStickers,
            ConfigGirlsKitchen configGirlsKitchen,
            MachineGameCompleteStatisticksEventHandler machineGameComplete) : base(configIngredients,
            timeProvider,
            configStickers,
            configGirlsKitchen)
        {
            _machineGameComplete = machineGameComplete;
            _freezerItemIngredientIndicator = freezerItemIngredientIndicator;
            _freezerIngredientsModel = freezerIngredientsModel;
            _configFreezer = configFreezer;
            _freezerTrailController = freezerTrailController;
            // Stays empty until SetNonTargetIngredient fills it; GetRandomIngredientId draws
            // non-targets from it.
            _nonTargetIngredients = new List<Ingredient>();

            Instructions = new Sound[] { Sound.FreezerInstruction };
        }

        public bool IsClawButtonClicked { get; set; }
        public float ClawYSize { get; private set; }
        public Vector2 ClawStartSpriteSize { get; private set; }
        public Vector3 ClawPosition { get; set; }
        public Vector3 ProgressBarPosition { get; set; }
        public Vector3 ButtonPosition { get; set; }
        public FreezerState State { get; private set; }

        public IngredientId LastCorrectIngredientId => _freezerIngredientsModel.LastCorrectIngredientId;
        public bool IsCheckIndicatorActive => _freezerIngredientsModel.IsCheckIndicatorActive;
        public bool IsCorrectLastIngredient => _freezerIngredientsModel.IsCorrectLastIngredient;
        /// <summary>
        /// True when the claw's x lies within 0.02 world units of the first active target
        /// ingredient. With no such ingredient the target x is 0, so the claw is then compared
        /// against the origin.
        /// </summary>
        public bool IsTargetIngredientUnderClaw => Math.Abs(FirstTargetActiveIngredientPosition.x - ClawPosition.x) < 0.02;
        public bool IsIndicatorActive => _freezerItemIngredientIndicator.IsActive;

        public bool IsButtonActive { get; set; }

        public bool IsReset { get; private set; }
        public bool CanSpawnIngredient { get; set; }

        protected override bool IsReplicasCanPlaying => true;

        protected override float InstructionsDelay => _configFreezer.InstructionsDelay;

        protected override float InstructionsStartDelay => _configFreezer.InstructionsStartDelay;
        protected override bool IsInstructionTimerNeedReset => IsClawButtonClicked;

        public Vector3 FirstTargetActiveIngredientPosition
        {
            get
            {
                var ingredient = _freezerIngredientsModel.FirstTargetActiveIngredient;
                return ingredient != null ? ingredient.Position : Vector3.zero;
            }
        }

        /// <summary>
        /// The claw counts as down while its length is at or below the configured target length.
        /// MoveDown switches to MoveUp on the first frame the length exceeds it.
        /// </summary>
        private bool _isDown => ClawYSize <= _configFreezer.ClawTargetSizeY;
        /// <summary>
        /// The claw counts as up while its length is at or above the start length. MoveUp finishes
        /// on the first frame the length drops below it.
        /// </summary>
        private bool _isUp => ClawYSize >= ClawStartSpriteSize.y;

        private readonly MachineGameCompleteStatisticksEventHandler _machineGameComplete;
        private readonly FreezerTrailController _freezerTrailController;
        private readonly FreezerIngredientsModel _freezerIngredientsModel;
        private readonly FreezerItemIngredientIndicator _freezerItemIngredientIndicator;
        private readonly ConfigFreezer _configFreezer;

        private DateTime _timeLastIngredientSpawned;
        private DateTime _clickTime;
        private DateTime _blinkStartTime;
        private IngredientId _lastIngredient;
        /// <summary>
        /// Counts draws equal to the previous one; only a forced switch in GetRandomIngredientId
        /// clears it.
        /// </summary>
        private int _ingredientRepeatTime;
        private int _correctIngridients;
        private float _currentSpawnCooldown;
        private bool _isInit;
        private bool _isAction;
        private List<Ingredient> _nonTargetIngredients;
        /// <summary>
        /// Set by SetDeferredStart before activation to keep the conveyor, motion, spawning and
        /// button off; cleared on deactivation.
        /// </summary>
        private bool _isDeferredStart;
        private bool _isBlink;
        private float _instructionsStartDelay;

        private const Sound TrailSound = Sound.FreezerConveyor;
        private const Sound HouseDownSound = Sound.FreezerHoseDown;
        private const Sound HouseUpSound = Sound.FreezerHoseUp;

        public override MachineTypes MachineType => MachineTypes.Machine5_Freezer;

        public override void SetActive(bool active)
        {
            base.SetActive(active);

            if (active)
            {
                _machineGameComplete.SendStartEvent();
                CookedIngredients = null;
                // A fresh cooldown is drawn from the configured min–max range. The spawn clock
                // starts at activation, so the first ingredient appears after one full cooldown.
                _currentSpawnCooldown = UnityEngine.Random.Range(_configFreezer.IngredientSpawnFrequencyMin, _configFreezer.IngredientSpawnFrequencyMax);
                _freezerIngredientsModel.SetTargetIngredient(TargetIngredient);
                _freezerItemIngredientIndicator.SetCurrentIngredient(TargetIngredient.Id);
                _correctIngridients = 0;
                _timeLastIngredientSpawned = _timeProvider.Now;

                // A deferred start stops here with the round's data ready. The conveyor, motion,
                // spawning and button stay off until StartRolling, StartIngredientMoving and the
                // CanSpawnIngredient and IsButtonActive setters turn them on.
                if (_isDeferredStart)
                {
                    return;
                }

                _freezerTrailController.Model.IsRolling = true;
                _freezerIngredientsModel.StartMoving();
                CanSpawnIngredient = true;
                IsButtonActive = true;

                if (!TrailSound.IsPlaying())
                {
                    TrailSound.Play();
                }

                ResetInstructionTimer();
            }
            else
            {
                _machineGameComplete.SendEndEvent(MachineType);

                _isDeferredStart = false;
                // IsReset stays true until the next LateUpdate of an active machine clears it.
                IsReset = true;
                _freezerIngredientsModel.Reset();
                _nonTargetIngredients.Clear();

                Sound.FreezerConveyor.Stop();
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

            if (!IsActive)
            {
                return;
            }

            // These subsystems advance only while the machine is active. The claw delay and spawn
            // timers below use the time provider's clock, not frame time.
            _freezerIngredientsModel.Update();
            _freezerTrailController.Update();

            var pauseTime = _timeProvider.Now.Subtract(_clickTime).TotalSeconds;

            // A recorded click starts the descent only from Default and only after
            // PauseBeforeAction seconds. With 0.3 s, the first Update more than 0.3 s after the
            // click starts MoveDown.
            if (pauseTime > _configFreezer.PauseBeforeAction && _isAction && State == FreezerState.Default)
            {
                State = FreezerState.MoveDown;
                _clickTime = _timeProvider.Now;
            }

            if (!CanSpawnIngredient)
            {
                return;
            }

            // With a 2 s cooldown, the first Update more than 2 s after the last spawn spawns one
            // ingredient and draws a new cooldown.
            var sinceLastSpawn = _timeProvider.Now.Subtract(_timeLastIngredientSpawned).TotalSeconds;
            if (sinceLastSpawn > _currentSpawnCooldown)
            {
                SpawnIngredient();
            }
        }

        public override void LateUpdate()
        {
            base.LateUpdate();
            // Runs before the activity check, so the ingredients model gets its late update even
            // while the machine is inactive.
            _freezerIngredientsModel.LateUpdate();

            if (!IsActive)
            {
                return;
            }

            IsReset = false;

            // A click counts only when no claw action is pending and the button is active. It
            // stamps the click time that Update waits on.
            if (IsClawButtonClicked && !_isAction && IsButtonActive)
            {
                _clickTime = _timeProvider.Now;
                _isAction = true;
            }

            _freezerTrailController.LateUpdate();

            CheckInstructionsDelay();

            // Cleared only after CheckInstructionsDelay because IsInstructionTimerNeedReset reads
            // this flag. A click therefore lasts one late update.
            IsClawButtonClicked = false;
            int correctIngredientsCount = _freezerIngredientsModel.Results.Count(r => r.IsCorrect);

            if (correctIngredientsCount == 0)
            {
                return;
            }

            _correctIngridients += correctIngredientsCount;

            // Progress is the correct count over IngredientCountToWin, so 3 of 5 gives 0.6. Once
            // progress reaches 1 it is no longer updated.
            if (Progress < 1)
            {
                Progress = ((float) _correctIngridients) / _configFreezer.IngredientCountToWin;
            }

            // A win records the targets as cooked and deactivates the machine, which sends the end
            // event and resets the ingredients model.
            if (_correctIngridients >= _configFreezer.IngredientCountToWin)
            {
                CookedIngredients = TargetIngredients;
                SetActive(false);
            }
        }

        /// <summary>
        /// Only the first call takes effect. The claw length starts at the start height, and only
        /// the x and y of the argument are kept.
        /// </summary>
        public void SetClawStartSize(Vector3 claw)
        {
            if (_isInit)
            {
                return;
            }

            ClawStartSpriteSize = claw;
            ClawYSize = ClawStartSpriteSize.y;
            _isInit = true;
        }

        public void SetDeferredStart()
        {
            _isDeferredStart = true;
        }

        public void StartIngredientMoving()
        {
            _freezerIngredientsModel.StartMoving();
        }

        public void StopIngredientMoving()
        {
            _freezerIngredientsModel.StopMoving();
        }

        public void StartRolling()
        {
            if (!TrailSound.IsPlaying())
            {
                TrailSound.Play();
            }

            _freezerTrailController.Model.IsRolling = true;
        }

        public void StopRolling()
        {
            TrailSound.Stop();
            _freezerTrailController.Model.IsRolling = false;
        }

        public void SpawnTargetIngredient()
        {
            _freezerIngredientsModel.SpawnIngredient(TargetIngredient.Id);
        }

        public void TurnOffIndicator()
        {
            _freezerItemIngredientIndicator.SetIsActive(false);
        }

        public void TurnOnIndicator()
        {
            _freezerItemIngredientIndicator.SetIsActive(true);
        }

        /// <summary>
        /// Lengthens the claw by speed × deltaTime, so moving down means a longer claw sprite.
        /// Neither direction clamps: with start 1, target 2.2, speed 5 and 0.1 s frames, the length
        /// goes 1.5, 2.0, 2.5 and then switches to MoveUp.
        /// </summary>
        public void MoveDown()
        {
            ClawYSize += _configFreezer.ClawVerticalSpeed * UnityEngine.Time.deltaTime;
            if (!HouseDownSound.IsPlaying())
            {
                HouseDownSound.Play();
            }

            if (_isDown)
            {
                return;
            }

            HouseDownSound.Stop();
            State = FreezerState.MoveUp;
        }

        /// <summary>
        /// Shortens the claw at the same speed. Once the length falls below the start length, the
        /// pending action is cleared, and from Default a new click is accepted again.
        /// </summary>
        public void MoveUp()
        {
            ClawYSize -= _configFreezer.ClawVerticalSpeed * UnityEngine.Time.deltaTime;

            if (!HouseUpSound.IsPlaying())
            {
                HouseUpSound.Play();
            }

            if (_isUp)
            {
                return;
            }

            _isAction = false;
            State = FreezerState.Default;
            HouseUpSound.Stop();
        }

        /// <summary>
        /// Shuffles the machine's other ingredients by random keys and keeps IngredientVariants − 1
        /// of them, since the target counts as one variant. A value of 3 keeps two; with fewer
        /// candidates, all are kept.
        /// </summary>
        protected override void SetNonTargetIngredient()
        {
            var variants = _configIngredients
                           .IngredientsOfMachine(TargetIngredient.MachineType)
                           .Where(i => i != TargetIngredient);

            _nonTargetIngredients = variants.OrderBy(t => UnityEngine.Random.value).Take(_configFreezer.IngredientVariants - 1).ToList();
        }

        /// <summary>
        /// The instruction list holds a single sound, so index 0 is returned.
        /// </summary>
        protected override int GetNextInstructionIdex()
        {
            return 0;
        }

        private void SpawnIngredient()
        {
            _freezerIngredientsModel.SpawnIngredient(GetRandomIngredientId());
            _timeLastIngredientSpawned = _timeProvider.Now;
            _currentSpawnCooldown = UnityEngine.Random.Range(_configFreezer.IngredientSpawnFrequencyMin, _configFreezer.IngredientSpawnFrequencyMax);
        }

        private IngredientId GetRandomIngredientId()
        {
            // Target and non-target are equally likely, and a non-target is taken at random from
            // the list.
            var newIngredient = UnityEngine.Random.value < 0.5f
                                    ? TargetIngredient.Id
                                    : _nonTargetIngredients.RandomElement().Id;

            // Each draw equal to the previous one increments the counter; a differing draw leaves
            // it unchanged.
            if (newIngredient == _lastIngredient)
            {
                _ingredientRepeatTime++;
            }

            // Past the limit, the draw is overridden to the other kind. After a target it becomes
            // a non-target: the only one, or a random one. After a non-target it becomes the
            // target. With a limit of 2 and a zero counter, the fourth target in a row is
            // replaced.
            if (_ingredientRepeatTime > _configFreezer.IngredientMaxRepeatingCount)
            {
                if (_lastIngredient == TargetIngredient.Id)
                {
                    newIngredient = _nonTargetIngredients.Count == 1
                                        ? _nonTargetIngredients.First().Id
                                        : _nonTargetIngredients.Where(i => i.Id != _lastIngredient).RandomElement().Id;
                }
                else
                {
                    newIngredient = TargetIngredient.Id;
                }

                _ingredientRepeatTime = 0;
                // The result is stored as _lastIngredient; if it still equals the previous
                // ingredient, the target is used instead.
                return _lastIngredient = _lastIngredient == newIngredient ? TargetIngredient.Id : newIngredient;
            }

            return _lastIngredient = newIngredient;
        }
    }
}
