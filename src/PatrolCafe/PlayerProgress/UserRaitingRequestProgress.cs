/*
 * Persists the time of the last request call as DateTime ticks in a serializable long, plus
 * whether any call has been made yet.
 */
using System;
using UnityEngine;

namespace PatrolCafe.PlayerProgress
{
    public class UserRaitingRequestProgress : BaseProgressPart
    {
        [SerializeField]
        private long _lastRequestCall;
        [SerializeField]
        private bool _isFirstTime = true;

        public bool IsFirstTimeRequested => _isFirstTime;

        public DateTime GetLastRequestCallTime()
        {
            // With no call recorded the ticks are 0, which gives DateTime.MinValue.
            return new DateTime( _lastRequestCall );
        }

        public void SetLastRequestCallTime( DateTime dateTime )
        {
            _isFirstTime = false;
            _lastRequestCall    = dateTime.Ticks;
            IsChanged           = true;
        }

    }
}
