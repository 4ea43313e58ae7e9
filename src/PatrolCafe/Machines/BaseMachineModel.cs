/*
 * Holds the shared per-frame state of a kitchen machine: activity, click and reset flags,
 * transform targets, the ingredient it must cook from the current recipe, and cooking progress.
 * While active, each Update starts any queued voice replica and shows its sticker, queues a new
 * replica once Progress reaches a pool threshold, then plays any queued instruction sound.
 * Subclasses supply the timing values and choose which instruction to queue through
 * CheckInstructionsDelay. Replica pools are copied from config at construction and on Reset, and
 * each pool is used up the first time Progress reaches its threshold. IsReset and
 * HasNewIngredients are one-frame signals, cleared in LateUpdate and at the end of Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Ui;
using DRARITEC.Audio;
using DRARITEC.Generic.Extensions;
using DRARITEC.MVC;
using PatrolCafe.Config;
using PatrolCafe.Config.Stickes;
using PatrolCafe.Kitchen;
using PatrolCafe.Machines;
using PatrolCafe.Orders;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Machines
{
    public abstract class BaseMachineModel : BaseModelWithProperties, IMachineModel
    {
        protected readonly ConfigIngredients _configIngredients;
        protected readonly ITimeProvider _timeProvider;

        private readonly ConfigStickers _configStickers;
        private readonly ConfigGirlsKitchen _configGirlsKitchen;

        /// <summary>
        /// Working copy of the configured sticker pools; entries are removed as they fire, so each
        /// pool triggers at most once until InitSounds refills the list.
        /// </summary>
        private List<StickersPool> _replicaPools;
        /// <summary>
        /// _prevReplica is the replica last started and is what IsReplicaPlaying checks;
        /// _nextReplica is queued by CheckReplicasProgress and started by CheckReplicas.
        /// </summary>
        private SoundStickers _prevReplica;
        private SoundStickers _nextReplica;
        /// <summary>
        /// Same split for instructions: _prevInstruction is the last one played, and
        /// _nextInstruction waits for CheckInstructions.
        /// </summary>
        private Sound _prevInstruction;
        private Sound _nextInstruction;
        private Sound[] _instructions;

        public abstract MachineTypes MachineType { get; }
        protected abstract bool IsInstructionTimerNeedReset { get; }
        protected abstract bool IsReplicasCanPlaying { get; }
        protected abstract float InstructionsDelay { get; }
        protected abstract float InstructionsStartDelay { get; }

        protected abstract int GetNextInstructionIdex();

        protected BaseMachineModel(ConfigIngredients configIngredients, ITimeProvider timeProvider,
            ConfigStickers configStickers, ConfigGirlsKitchen configGirlsKitchen)
        {
            _configIngredients = configIngredients;
            _timeProvider = timeProvider;

            _configStickers = configStickers;
            _configGirlsKitchen = configGirlsKitchen;

            InitSounds();
        }

        public bool IsActive { get; private set; }
        public bool IsClicked { get; private set; }
        public bool IsReset { get; private set; }
        public bool IsInstructionsOn { get; private set; }
        public bool CanPlayInstruction { get; set; }
        public bool HasNewIngredients { get; protected set; }
        public bool CanBeClicked { get; set; }

        /// <summary>
        /// False when no replica has started since the last deactivation, because SetActive(false)
        /// clears _prevReplica.
        /// </summary>
        public bool IsReplicaPlaying => _prevReplica != null && _prevReplica.Sound.IsPlaying();
        public bool IsInstructionPlaying => _prevInstruction.IsPlaying();

        public List<Ingredient> CookedIngredients { get; protected set; }
        public List<Ingredient> TargetIngredients { get; protected set; }
        public Ingredient NonTargetIngredient { get; private set; }

        /// <summary>
        /// First entry of TargetIngredients, or null when the recipe has nothing for this machine.
        /// </summary>
        public Ingredient TargetIngredient => TargetIngredients?.FirstOrDefault();

        public Vector3 Position { get; private set; }
        public Vector3 Scale { get; private set; }
        public Vector3 StartScale { get; private set; }
        public Vector3 CenteredScale { get; private set; }
        public StickersWindowModel StickersWindow { get; set; }

        public float MovingDuration { get; private set; }
        public float ActualViewingProgress { get; set; }
        public virtual float Progress { get; set; }

        public IKitchenRecipe Recipe { get; protected set; }
        public ITimeProvider TimeProvider => _timeProvider;

        protected Sound[] Instructions
        {
            get { return _instructions; }
            set { _instructions = value; }
        }

        /// <summary>
        /// Start of the current instruction wait; restarted on activation, by player activity,
        /// while an instruction plays, and whenever an instruction is queued.
        /// </summary>
        protected DateTime InstructionsTimer { get; set; }

        /// <summary>
        /// Activation restarts the instruction timer so the start delay is measured from now;
        /// deactivation drops both replicas so nothing queued carries into the next session.
        /// </summary>
        public virtual void SetActive(bool active)
        {
            IsActive = active;
            if (active)
            {
                InstructionsTimer = TimeProvider.Now;
            }
            else
            {
                _prevReplica = null;
                _nextReplica = null;
            }
        }

        /// <summary>
        /// Takes the first not-yet-cooked recipe ingredient whose machine type matches this machine
        /// as the single target, or clears the target if none matches. It then chooses a distractor
        /// and raises HasNewIngredients until the end of the next Update.
        /// </summary>
        public virtual void SetRecipe(IKitchenRecipe recipe)
        {
            var target = recipe.NotCookedIngredients.FirstOrDefault(i => i.Ingredient.MachineType == MachineType);

            if (target != null)
            {
                TargetIngredients = new List<Ingredient> { target.Ingredient };
            }
            else
            {
                TargetIngredients = null;
            }
            SetNonTargetIngredient();

            HasNewIngredients = true;
        }

        /// <summary>
        /// Re-enables instructions, zeroes progress and refills the replica pools so every progress
        /// replica can fire again; IsReset stays true until the next LateUpdate.
        /// </summary>
        public virtual void Reset()
        {
            CanPlayInstruction = true;
            Progress = 0.0f;
            InitSounds();
            IsReset = true;
        }

        /// <summary>
        /// Jumps straight to the position with a MovingDuration of zero, unlike MoveTo, which
        /// records a duration for the move.
        /// </summary>
        public void SetPosition(Vector3 targetPosition)
        {
            Position = targetPosition;
            MovingDuration = 0;
        }

        public void SetScale(Vector3 targetScale)
        {
            Scale = targetScale;
        }

        public void InitScales(Vector3 startScale, Vector3 centeredScale)
        {
            StartScale = startScale;
            CenteredScale = centeredScale;
        }

        public void MoveTo(Vector3 targetPosition, float duration)
        {
            Position = targetPosition;
            MovingDuration = duration;
        }

        public void SetIsClicked(bool isClicked)
        {
            IsClicked = isClicked;
        }

        /// <summary>
        /// Replicas are started before progress queues a new one, so a replica queued this frame
        /// plays on the next Update at the earliest. HasNewIngredients is cleared even while
        /// inactive.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (IsActive)
            {
                CheckReplicas();
                CheckReplicasProgress();
                CheckInstructions();
            }
            HasNewIngredients = false;
        }

        public override void LateUpdate()
        {
            base.LateUpdate();
            IsReset = false;
        }

        /// <summary>
        /// Queues the instruction at this index for CheckInstructions to play on the next active
        /// Update; the index is not range-checked here.
        /// </summary>
        protected void SetNextInstruction(int index)
        {
            if (_instructions == null)
            {
                Debug.LogError("Instructions array are not initialzied!");
                return;
            }
            _nextInstruction = _instructions[index];
        }

        /// <summary>
        /// Picks a random ingredient of this machine's type, other than the target, as the
        /// distractor.
        /// </summary>
        protected virtual void SetNonTargetIngredient()
        {
            var ingredientsOfMachine = _configIngredients.IngredientsOfMachine(MachineType).Where(i => i.Id != TargetIngredient.Id);
            NonTargetIngredient = ingredientsOfMachine.RandomElement();
        }

        /// <summary>
        /// Subclasses call this each frame. Player activity or an instruction that is still playing
        /// keeps pushing the timer forward. Otherwise the threshold is InstructionsStartDelay until
        /// IsInstructionsOn is set, and InstructionsDelay after that; the first call that finds the
        /// wait not yet over sets the flag. Once the elapsed time reaches the threshold, the timer
        /// restarts and the subclass's instruction is queued. Example: with a 5 s delay and the
        /// timer last reset at 10.0 s, a call at 15.2 s queues an instruction and restarts the
        /// timer at 15.2 s.
        /// </summary>
        protected void CheckInstructionsDelay()
        {
            if (!CanPlayInstruction)
            {
                return;
            }

            if (IsInstructionTimerNeedReset || IsInstructionPlaying)
            {
                ResetInstructionTimer();
                return;
            }

            if (TimeProvider.Now.Subtract(InstructionsTimer).TotalSeconds < (IsInstructionsOn ? InstructionsDelay : InstructionsStartDelay))
            {
                if (!IsInstructionsOn)
                {
                    IsInstructionsOn = true;
                }
                return;
            }

            ResetInstructionTimer();
            SetNextInstruction(GetNextInstructionIdex());
        }

        protected void ResetInstructionTimer()
        {
            InstructionsTimer = _timeProvider.Now;
        }

        /// <summary>
        /// Plays whatever is queued unless the queue holds SilentSound, and records it so
        /// IsInstructionPlaying tracks that sound.
        /// </summary>
        private void CheckInstructions()
        {
            if (_nextInstruction == Sound.SilentSound)
            {
                return;
            }
            _nextInstruction.Play();
            _prevInstruction = _nextInstruction;
            // After a hint plays, the hint-appear sound is queued next and plays on the following
            // frame, after which nothing is queued.
            _nextInstruction = _prevInstruction == Sound.hint_appear_01 ? Sound.SilentSound : Sound.hint_appear_01;
        }

        /// <summary>
        /// Starts the queued replica only when no replica is playing and the subclass allows it,
        /// then shows the sticker for the girl mapped to this machine. A missing window or sticker
        /// only logs an error, and the replica is used up either way.
        /// </summary>
        private void CheckReplicas()
        {
            if (_nextReplica == null || IsReplicaPlaying || !IsReplicasCanPlaying)
            {
                return;
            }

            _nextReplica.Sound.Play();
            var sticker = _nextReplica.Stickers.FirstOrDefault(s => s.Girl == _configGirlsKitchen.GetGirlTypeByMachineType(MachineType));

            if (StickersWindow != null && sticker != null)
            {
                StickersWindow.SetSticker(sticker.Sprite);
            }
            else
            {
                Debug.LogError($"Cant't find sticker for machine: {MachineType}!");
            }
            _prevReplica = _nextReplica;
            _nextReplica = null;
        }

        /// <summary>
        /// Takes the first pool, in list order, whose threshold Progress has reached, removes it
        /// and queues one random replica from it. Example: with thresholds 0.3 and 0.7 and Progress
        /// at 0.5, only the 0.3 pool fires, and the 0.7 pool waits. When several pools qualify, one
        /// is taken per Update, and a later one overwrites a queued replica that has not started
        /// yet.
        /// </summary>
        private void CheckReplicasProgress()
        {
            var pool = _replicaPools.FirstOrDefault(p => p.ProgressThreshold <= Progress);
            if (pool == null)
            {
                return;
            }

            _replicaPools.Remove(pool);
            _nextReplica = pool.Stickers.RandomElement();
        }

        /// <summary>
        /// ToList copies the configured pools, so removals never change the config's own
        /// collection.
        /// </summary>
        private void InitSounds()
        {
            _replicaPools = _configStickers.Pools.ToList();
        }
    }
}
