/*
 * Serializable record of a girl's magic level and the time it started. The start time is kept as
 * ticks in a long field so Unity's serializer can store it, and it is rebuilt as a DateTime on
 * read.
 */
using System;
using PatrolCafe.Cafe.Girls;
using UnityEngine;

namespace PatrolCafe.Magic
{
    [Serializable]
    public class MagicStatus
    {
        [SerializeField]
        private Girls _girl;
        [SerializeField]
        private int _level;
        [SerializeField]
        private long _startTime;

        public MagicStatus(Girls girl, int level, DateTime startTime)
        {
            _girl = girl;
            _level = level;
            StartTime = startTime;
        }

        public Girls Girl => _girl;

        public int Level => _level;

        public DateTime StartTime
        {
            // A DateTime built from ticks has Kind Unspecified, so UTC or local information is not
            // preserved across a round trip.
            get { return new DateTime(_startTime); }
            set { _startTime = value.Ticks; }
        }

        /// <summary>
        /// Level and start time are replaced together.
        /// </summary>
        public void Update(int level, DateTime startTime)
        {
            _level = level;
            StartTime = startTime;
        }
    }
}
