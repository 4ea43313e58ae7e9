/*
 * Measures time elapsed since a moment, minus the part of every added pause that lies after it.
 */
using System;
using System.Collections.Generic;

namespace PatrolCafe.Time
{
    public class PauseTimer
    {
        private readonly ITimeProvider _timeProvider;
        private readonly List<Pause> _pauses;

        public bool Disabled { get; private set; }
        
        public PauseTimer (ITimeProvider timeProvider)
        {
            _timeProvider = timeProvider;
            _pauses = new List<Pause>();
        }

        public void Disable ()
        {
            Disabled = true;
        }

        public void AddPause (Pause pause)
        {
            _pauses.Add(pause);
        }

        public TimeSpan GetUnPausedTimeSince (DateTime time)
        {
            var fullTime = _timeProvider.Now.Subtract(time);

            var pausedTime = TimeSpan.Zero;
            foreach (var pause in _pauses)
            {
                pausedTime = pausedTime.Add(pause.GetDurationSince(time));
            }

            // E.g. now is 20 minutes after time, and pauses cover 3 minutes before time and 4
            // after: only the 4 count, giving 16.
            return fullTime.Subtract(pausedTime);
        }
    }
}
