/*
 * Tracks app pause intervals for every PauseTimer it hands out. SetPause(true) opens a Pause
 * stamped with the time provider's Now. SetPause(false) stamps its finish, passes that one Pause
 * object to each live timer and then clears it. Timers come from GetPauseTimer and are dropped in
 * Updating once they report Disabled, and Zenject's Tick drives Update each frame.
 */
using System.Collections.Generic;
using DRARITEC.MVC;

namespace PatrolCafe.Time
{
    public class PauseTimersModel : OldBaseModel, Zenject.ITickable
    {
        private readonly ITimeProvider _timeProvider;
        private readonly PauseTimerFactory _pauseTimerFactory;
        private readonly List<PauseTimer> _pauseTimers;

        private Pause _currentPause;
        
        public PauseTimersModel(ITimeProvider timeProvider, PauseTimerFactory pauseTimerFactory, IOldController controller) 
            : base(controller)
        {
            _timeProvider = timeProvider;
            _pauseTimerFactory = pauseTimerFactory;
            _pauseTimers = new List<PauseTimer>();
        }
        
        public void Tick() => Update();

        protected override void Updating()
        {
            base.Updating();
            
            _pauseTimers.RemoveAll(pt => pt.Disabled);
        }
        
        public PauseTimer GetPauseTimer()
        {
            PauseTimer pauseTimer = _pauseTimerFactory.Create();
            _pauseTimers.Add(pauseTimer);

            return pauseTimer;
        }

        public void SetPause(bool isPause)
        {
            if (isPause)
            {
                // A second true before a false replaces the open pause, so the earlier start time
                // is lost.
                CreateNewPause();
            }
            else
            {
                FinishCurrentPauseAndAddToTimers();
            }
        }

        private void CreateNewPause()
        {
            _currentPause = new Pause(_timeProvider.Now);
        }

        private void FinishCurrentPauseAndAddToTimers()
        {
            // A resume with no open pause, such as one not preceded by SetPause(true), adds
            // nothing to any timer.
            if (_currentPause == null)
            {
                return;
            }
            
            _currentPause.SetFinish(_timeProvider.Now);

            foreach (PauseTimer pauseTimer in _pauseTimers)
            {
                pauseTimer.AddPause(_currentPause);
            }

            _currentPause = null;
        }
    }
}
