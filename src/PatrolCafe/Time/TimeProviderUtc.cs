/*
 * Gives ITimeProvider users the current time in UTC.
 */
using System;

namespace PatrolCafe.Time
{
    public class TimeProviderUtc : ITimeProvider
    {
        public DateTime Now { get { return DateTime.UtcNow; } }
    }
}
