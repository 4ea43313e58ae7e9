/*
 * Supplies the current time through a single DateTime property.
 */
using System;

namespace PatrolCafe.Time
{
    public interface ITimeProvider
    {
        DateTime Now { get; }
    }
}
