/*
 * A pause interval whose finish is set later; it reports how much of the pause lies after a given
 * time.
 */
using System;

namespace PatrolCafe.Time
{
    public class Pause
    {
        private readonly DateTime _start;
        private DateTime _finish;
        private TimeSpan _duration;

        public Pause (DateTime start)
        {
            _start = start;
        }

        /// <summary>
        /// E.g. pause from minute 10 to 15: time 8 gives 5, time 12 gives 3, time 16 gives 0;
        /// before SetFinish every time gives zero.
        /// </summary>
        public TimeSpan GetDurationSince (DateTime time)
        {
            if (time < _start) {
                return _duration;
            }
            
            if (time > _finish) {
                return TimeSpan.Zero;
            }
            
            return _finish.Subtract(time);
        }

        public void SetFinish (DateTime finish)
        {
            _finish = finish;
            _duration = _finish.Subtract(_start);
        }
    }
}
