/*
 * Simulates the baking minigame. Temperature in 0..1 moves under a constant acceleration, button
 * presses push it up, and a target band slides between limits that keep it on the scale. Each
 * Update clears last frame's press, integrates temperature, then adds progress by zone (green
 * band, wider yellow band, below, above), which also sets smoke and looping sounds. At progress 1
 * the target ingredients become cooked until LateUpdate clears them. Tutorial flags override
 * acceleration, jump size, band width and movement, and can freeze temperature or progress.
 */
using DG.Tweening;

using DRARITEC.Audio;

using PatrolCafe.Config;
using PatrolCafe.Kitchen;
using PatrolCafe.Statistics;
using PatrolCafe.Time;

using UnityEngine;

namespace PatrolCafe.Machines.Bake
{
    public class BakeryModel : BaseMachineModel
    {

        #region const

        private const Sound CorrectTemperatureSound = Sound.burn_01;
        private const Sound ToHighTemperatureSound = Sound.Combust;
        private const Sound BakerySound = Sound.BakeryButton;

        #endregion
        #region Fields

        /// <summary>
        /// Rate of change of Temperature in units per second; UpdateTemperature integrates it, and
        /// IncreaseTemperature sets or raises it.
        /// </summary>
        private float _temperatureVelocity;

        /// <summary>
        /// Bounds for the tween that moves TargetTemperature, chosen so that the green and yellow
        /// band never crosses 0 or 1.
        /// </summary>
        private float _targetTemperatureMin;

        private float _targetTemperatureMax;

        private Tweener _targetTemperatureTweener;

        private bool _isTutorialTargetZoneMoving;

        private Tweener _tutorialTemperatureTweener;

        private bool _isTutorialStop;

        private readonly ConfigBake _configBake;

        private readonly MachineGameCompleteStatisticksEventHandler _machineGameComplete;
        #endregion

        protected BakeryModel(ConfigBake configBake, ITimeProvider timeProvider, ConfigIngredients configIngredients, Config.Stickes.ConfigStickers configStickers, MachineGameCompleteStatisticksEventHandler machineGameComplete, ConfigGirlsKitchen configGirlsKitchen) : base(configIngredients, timeProvider, configStickers, configGirlsKitchen)
        {
            // Set first so the band moves on activation unless a tutorial switches movement off.
            IsTutorialTargetZoneMoving = true;
            _configBake = configBake;
            _machineGameComplete = machineGameComplete;
            // The target starts in the middle of the scale. DeltaTargetTemperatureYellow must be
            // assigned before SetTargetTemperatureZone, which uses it to compute the tween bounds.
            TargetTemperature = 0.5f;
            DeltaTargetTemperatureYellow = _configBake.BakeZoneHeightYellow / 2;
            SetTargetTemperatureZone();
            Instructions = new Sound[] { Sound.BakeryInstruction };
        }

        #region взаимодействие с view

        public Vector3 PositionBakeButton { get; set; }
        public Vector3 PositionTemperatureIndicator { get; set; }
        #endregion

        #region свойства

        public float TargetTemperature { get; private set; }

        /// <summary>
        /// полуширина зоны
        /// </summary>
        public float DeltaTargetTemperature { get; private set; }

        public float DeltaTargetTemperatureYellow { get; private set; }

        public float Temperature { get; private set; }

        /// <summary>
        /// с какого по какой будет существовать зона
        /// </summary>
        public Vector2 TemperatureZone { get; private set; }

        /// <summary>
        /// нажата кнопка бэйк в прошлом кадре
        /// </summary>
        public bool IsBakeButtonClicked { get; set; }

        /// <summary>
        /// туториал поднимает регулятор
        /// </summary>
        public bool IsTutorialIncreasingTemperature { get; set; }


        public bool IsTutorialTargetZoneMax { get; set; }

        public bool IsSmokeOn { get; private set; }

        /// <summary>
        /// дымит с 3 зоны: светло или тёмно
        /// </summary>
        public bool IsSmokeBlack { get; private set; }

        #region IMachineModel Members

        public override MachineTypes MachineType => MachineTypes.Machine2_Bakery;

        #endregion

        public bool IsTutorialStop
        {
            get => _isTutorialStop;
            set
            {
                _isTutorialStop = value;
                if (_isTutorialStop)
                {
                    // Zeroing the velocity while Acceleration drops to 0 makes UpdateTemperature
                    // return early, so temperature stays frozen while the flag is set.
                    _temperatureVelocity = 0;
                }
            }
        }

        public bool IsTutorialAcceleration { get; set; }

        /// <summary>
        /// туториал задает фиксированную скорость
        /// </summary>
        public bool IsTutorialVelocity { get; set; }

        /// <summary>
        /// блокируется увеличение температуры
        /// </summary>
        public bool IsTutorialBlockIncreasingTemperature { get; set; }

        /// <summary>
        /// блокируется прогресс
        /// </summary>
        public bool IsTutorialProgressBlocked { get; set; }


        public bool IsTutorialTargetZoneMoving
        {
            get => _isTutorialTargetZoneMoving;
            set
            {
                _isTutorialTargetZoneMoving = value;
                // Killing the running tween leaves the band where it is; a killed tween does not
                // fire OnComplete, so MoveTargetTemperature does not restart it.
                if (!_isTutorialTargetZoneMoving && _targetTemperatureTweener != null && _targetTemperatureTweener.IsPlaying())
                {
                    _targetTemperatureTweener.Kill();
                    _targetTemperatureTweener = null;
                }
            }
        }

        /// <summary>
        /// A tutorial stop takes precedence over the tutorial acceleration, which in turn takes
        /// precedence over the normal config value.
        /// </summary>
        private float Acceleration => IsTutorialStop ? 0 : IsTutorialAcceleration ? _configBake.TutorialAcceleration : _configBake.Acceleration;

        /// <summary>
        /// В зелёной зоне
        /// </summary>
        public bool IsInGreenZone => Temperature >= TargetTemperature && Temperature <= TargetTemperature + DeltaTargetTemperature || Temperature < TargetTemperature && Temperature >= TargetTemperature - DeltaTargetTemperature;

        /// <summary>
        /// В жёлтой зоне
        /// </summary>
        public bool IsInYellowZone => Temperature >= TargetTemperature && Temperature <= TargetTemperature + DeltaTargetTemperature + DeltaTargetTemperatureYellow || Temperature < TargetTemperature && Temperature >= TargetTemperature - DeltaTargetTemperature - DeltaTargetTemperatureYellow;

        /// <summary>
        /// выше зеленой и желтой зоны
        /// </summary>
        public bool IsUpperZones => Temperature >= TargetTemperature + DeltaTargetTemperature + DeltaTargetTemperatureYellow;

        /// <summary>
        /// ниже зеленой и желтой зоны
        /// </summary>
        public bool IsLowerZones => Temperature <= TargetTemperature - DeltaTargetTemperature - DeltaTargetTemperatureYellow;

        protected override bool IsReplicasCanPlaying => true;
        protected override float InstructionsDelay => _configBake.InstructionsDelay;
        protected override float InstructionsStartDelay => _configBake.InstructionsStartDelay;
        /// <summary>
        /// A press in the previous frame asks the base class to reset its instruction timer.
        /// </summary>
        protected override bool IsInstructionTimerNeedReset => IsBakeButtonClicked;

        #endregion

        #region IController Members

        public override void Update()
        {
            base.Update();
            // Drops the press recorded during the previous frame before temperature and progress
            // are updated.
            IsBakeButtonClicked = false;
            UpdateTemperature();
            UpdateProgress();
        }

        public override void LateUpdate()
        {
            base.LateUpdate();
            // CookedIngredients set by AddProgress during Update is visible only until this point
            // of the same frame.
            CookedIngredients = null;

            if (IsActive)
            {
                CheckInstructionsDelay();
            }
        }

        public override void SetActive(bool active)
        {
            base.SetActive(active);
            if (active)
            {
                _machineGameComplete.SendStartEvent();
                // Each activation rolls a new band width and restarts the band's movement from
                // wherever the target currently is.
                SetTargetTemperatureZone();
                MoveTargetTemperature();
                BakerySound.Play();
                ResetInstructionTimer();
            }
            else
            {
                _machineGameComplete.SendEndEvent(MachineType);
                // Deactivation stops band movement and both looping sounds, so nothing carries
                // over into the next session.
                _targetTemperatureTweener.Kill();
                _targetTemperatureTweener = null;
                CorrectTemperatureSound.Stop();
                ToHighTemperatureSound.Stop();
            }
        }

        public override void Reset()
        {
            base.Reset();
            // Progress restarts from zero on reset.
            Progress = 0;
        }

        #endregion
        #region methods
        /// <summary>
        /// повысить температуру
        /// </summary>
        public void IncreaseTemperature()
        {
            // The block is checked first, so it also overrides the tutorial's own automatic raise.
            if (IsTutorialBlockIncreasingTemperature)
            {
                return;
            }
            if (IsTutorialIncreasingTemperature)
            {
                // When Acceleration is negative, this is the launch speed v whose rise v²/(2|a|)
                // equals TargetTemperature, so starting from zero the peak lands on the target.
                // For example, a = -2 and a target of 0.5 give v = √2 ≈ 1.41.
                _temperatureVelocity = Mathf.Sqrt(-2 * Acceleration * TargetTemperature);
                return;
            }
            float jumpForce = IsTutorialVelocity ? _configBake.TutorialJumpForce : _configBake.JumpForce;
            // Adding a jump and then capping at jumpForce means a press cancels a fall and starts
            // a rise no faster than one jump. With jumpForce 1, a velocity of -0.4 becomes 0.6 and
            // a velocity of 0.8 becomes 1.
            _temperatureVelocity += jumpForce;
            if (_temperatureVelocity > jumpForce)
            {
                _temperatureVelocity = jumpForce;
            }
        }

        protected override int GetNextInstructionIdex()
        {
            // Always returns the first entry, which matches the single instruction set in the
            // constructor.
            return 0;
        }

        /// <summary>
        /// Обновить температуру
        /// </summary>
        private void UpdateTemperature()
        {
            // Nothing moves when acceleration is off, or when temperature rests at 0 with no
            // velocity.
            if (Acceleration == 0 || Temperature == 0 && _temperatureVelocity == 0)
            {
                return;
            }
            float dt = UnityEngine.Time.deltaTime;
            // Constant-acceleration step x + v·dt + a·dt²/2. For example, temperature 0.4,
            // velocity 1, acceleration -2 and dt 0.1 give 0.49, and the velocity then becomes 0.8.
            float nextTemperature = Temperature + _temperatureVelocity * dt + Acceleration * dt * dt / 2;
            Temperature = Mathf.Clamp01(nextTemperature);
            // Hitting either end stops all motion, so the value rests at the edge instead of
            // keeping its speed past it.
            if (nextTemperature > 1 || nextTemperature < 0)
            {
                _temperatureVelocity = 0;
            }
            else
            {
                _temperatureVelocity += Acceleration * dt;
            }
        }

        /// <summary>
        /// Обновить прогресс
        /// </summary>
        private void UpdateProgress()
        {
            if (!IsActive || IsTutorialProgressBlocked)
            {
                return;
            }
            // Green is tested before yellow because the yellow range contains the green one: green
            // lies within ±DeltaTargetTemperature of the target, and yellow adds
            // DeltaTargetTemperatureYellow on each side. The config percentage is a per-second
            // rate. For example, 20 adds 0.2 per second and fills progress from zero in 5 seconds.
            if (IsInGreenZone)
            {
                AddProgress(_configBake.BakingInGreenZone / 100);
                IsSmokeBlack = false;
                IsSmokeOn = true;
                SetSoundIsPlaying(ToHighTemperatureSound, false);
                SetSoundIsPlaying(CorrectTemperatureSound, true);
            }
            else if (IsInYellowZone)
            {
                AddProgress(_configBake.BakingInYellowZone / 100);
                IsSmokeBlack = false;
                IsSmokeOn = true;
                SetSoundIsPlaying(ToHighTemperatureSound, false);
                SetSoundIsPlaying(CorrectTemperatureSound, true);
            }
            else if (IsLowerZones)
            {
                // Below both bands there is no progress, no smoke and no sound; IsSmokeBlack keeps
                // its old value, which has no effect while smoke is off.
                SetSoundIsPlaying(ToHighTemperatureSound, false);
                SetSoundIsPlaying(CorrectTemperatureSound, false);
                IsSmokeOn = false;
            }
            else if (IsUpperZones)
            {
                // Above both bands the oven burns: black smoke and the overheating sound play, and
                // no progress is added.
                IsSmokeOn = true;
                IsSmokeBlack = true;
                SetSoundIsPlaying(ToHighTemperatureSound, true);
                SetSoundIsPlaying(CorrectTemperatureSound, false);
            }
        }

        private void SetSoundIsPlaying(Sound sound, bool isPlay)
        {
            if (isPlay)
            {
                // Starting a sound only when it is not already playing keeps the loop from
                // restarting every frame.
                if (!sound.IsPlaying())
                {
                    sound.Play();
                }
            }
            else
            {
                sound.Stop();
            }
        }

        private void AddProgress(float multiplier)
        {
            // Scaling by deltaTime makes the rate per second. Clamping stops progress at exactly
            // 1, and that exact value triggers the cooked result.
            Progress = Mathf.Clamp01(Progress + multiplier * UnityEngine.Time.deltaTime);
            if (Progress == 1)
            {
                CookedIngredients = TargetIngredients;
            }
        }

        private void SetTargetTemperatureZone()
        {
            // The tutorial forces the widest band; otherwise a random full height between the
            // config minimum and maximum is halved. For example, a green height of 0.2 gives a
            // Delta of 0.1.
            DeltaTargetTemperature = IsTutorialTargetZoneMax ? _configBake.BakeZoneHeightGreenMax / 2 : Random.Range(_configBake.BakeZoneHeightGreenMin, _configBake.BakeZoneHeightGreenMax) / 2;

            float bandHalfWidth = DeltaTargetTemperature + DeltaTargetTemperatureYellow;
            // With a Delta of 0.1 and a yellow half of 0.05, the half width is 0.15, so the target
            // moves between 0.15 and 0.85 and the outer yellow edge just reaches the scale ends.
            _targetTemperatureMin = bandHalfWidth;
            _targetTemperatureMax = 1 - bandHalfWidth;
        }

        private void MoveTargetTemperature()
        {
            if (!IsTutorialTargetZoneMoving)
            {
                return;
            }
            // Heads for the bound on the far side of the target's current half. On completion the
            // method calls itself, so the band bounces between the bounds until the tween is
            // killed or movement is switched off.
            float endVal = TargetTemperature >= 0.5 ? _targetTemperatureMin : _targetTemperatureMax;
            // Because the tween is speed-based, the config value is in units per second rather
            // than a duration, so a longer trip takes proportionally longer.
            _targetTemperatureTweener = DOTween.To(() => TargetTemperature, (t) => TargetTemperature = t, endVal, _configBake.SpeedOfBakeZoneMoving)
                                               .SetEase(Ease.Linear)
                                               .SetSpeedBased(true)
                                               .OnComplete(MoveTargetTemperature);
        }

        #endregion
    }
}
