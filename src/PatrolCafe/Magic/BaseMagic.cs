/*
 * Runs one girl's magic as a cycle: NotActive, then Active for an action span, then Cooldown, then
 * NotActive again. Cast starts the cycle and saves its start in MagicProgress. InitState rebuilds
 * the state from the saved start and level, so a cast made earlier resumes in the right phase.
 * Update advances the state when end times pass. Every State assignment calls ApplyEffect with
 * whether the new state is Active; subclasses override that and EffectStep.
 */
using DRARITEC.Audio;
using DRARITEC.MVC;
using PatrolCafe.Cafe.Girls;
using PatrolCafe.Config;
using PatrolCafe.PlayerProgress;
using PatrolCafe.Time;
using PatrolCafe.Wardrobe;

namespace PatrolCafe.Magic
{
    public abstract class BaseMagic : IMagic, IModel
    {
        private readonly ConfigMagic _config;
        private readonly IWardrobeBonus _magicBonus;
        private readonly ITimeProvider _timeProvider;
        private readonly MagicProgress _progress;
        private readonly IGirlsProgress _girlsProgress;
        
        private MagicStatus _status;
        private MagicState _state;
        /// <summary>
        /// The end times are absolute; the two durations below are kept only to normalize the UI
        /// fractions.
        /// </summary>
        private System.DateTime _endCooldownTime;
        private float _actionDurationTime;
        private float _cooldownDurationTime;

        protected BaseMagic(ConfigMagic config, ITimeProvider timeProvider, MagicProgress progress, IGirlsProgress girlsProgress, WardrobeBonusContainer bonusContainer)
        {
            _timeProvider = timeProvider;
            _magicBonus = bonusContainer.GetBonus(ClothesBonusTypes.MagicCooldown);
            _progress = progress;
            _config = config;
            _girlsProgress = girlsProgress;
        }

        public abstract Girls Girl
        {
            get;
        }
        
        protected Sound MagicSound { get; set; }
        protected System.DateTime EndActionTime { get; private set; }
        
        protected System.DateTime Now
        {
            get { return _timeProvider.Now; }
        }
        
        public MagicState State
        {
            get { return _state; }
            private set
            {
                _state = value;

                // Runs on every assignment, even to the same state; e.g. InitState landing on
                // NotActive calls ApplyEffect(false).
                ApplyEffect(_state == MagicState.Active);
            }
        }

        public void Cast()
        {
            if(State != MagicState.NotActive)
                return;
            
            MagicSound.Play();
            
            var level = _girlsProgress.GetGirlLevel(Girl);
            // Both spans come from config for this girl at her current level, and the cooldown
            // starts when the action ends.
            EndActionTime = Now + _config.GetTotalSpan(Girl, MagicRecord.Action, level);
            _endCooldownTime = EndActionTime + GetCooldownSpan(level);
            _actionDurationTime = (float) EndActionTime.Subtract(Now).TotalSeconds;
            _cooldownDurationTime = (float) _endCooldownTime.Subtract(EndActionTime).TotalSeconds;

            State = MagicState.Active;
            // The start is saved with the level used, so InitState can later recompute the same
            // end times.
            _progress.UpdateStatus(Girl, level, Now);
        }

        public void InitState()
        {
            _status = _progress.GetStatus(Girl);
            EndActionTime = _status.StartTime + _config.GetTotalSpan(Girl, MagicRecord.Action, _status.Level);
            _endCooldownTime = EndActionTime + GetCooldownSpan(_status.Level);
            _actionDurationTime = (float) EndActionTime.Subtract(_status.StartTime).TotalSeconds;
            _cooldownDurationTime = (float) _endCooldownTime.Subtract(EndActionTime).TotalSeconds;
            
            // The latest boundary is checked first, so a start long past lands in NotActive.
            if(Now >= _endCooldownTime)
                State = MagicState.NotActive;
            else if(Now >= EndActionTime)
                State = MagicState.Cooldown;
            else
                State = MagicState.Active;
        }

        public float GetNormalizedCooldownTime()
        {
            // The fraction of cooldown elapsed; e.g. a 10s cooldown with 4s left gives 0.6.
            // Outside Cooldown it returns 1.
            return State == MagicState.Cooldown ? 1f - (float) _endCooldownTime.Subtract(Now).TotalSeconds / _cooldownDurationTime : 1f;
        }
        public float GetNormalizedActiontime()
        {
            // The fraction of action time remaining; it returns 0 when the state is not Active.
            return State == MagicState.Active ? (float) EndActionTime.Subtract(Now).TotalSeconds / _actionDurationTime : 0f;
        }
        public void Update()
        {
            switch(State)
            {
                case MagicState.Active:

                    // EffectStep runs on every Active Update, including the one on which the
                    // action ends.
                    EffectStep();
                    
                    if(Now >= EndActionTime)
                        State = MagicState.Cooldown;
                    
                    break;
                case MagicState.Cooldown:
                    
                    if(Now >= _endCooldownTime)
                        State = MagicState.NotActive;
                    
                    break;
            }
        }
        public void LateUpdate()
        {
        }

        protected virtual void ApplyEffect(bool isOn)
        {
        }
        protected virtual void EffectStep()
        {
        }

        private System.TimeSpan GetCooldownSpan(int level)
        {
            var fullSpan = _config.GetTotalSpan(Girl, MagicRecord.CoolDown, level);
            var bonus = System.TimeSpan.FromSeconds(_magicBonus.Value);
            
            // The wardrobe bonus is subtracted in seconds; e.g. a 60s cooldown with a bonus of 15
            // lasts 45s.
            return fullSpan - bonus;
        }
    }
}
