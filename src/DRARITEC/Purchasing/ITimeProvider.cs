using System;

namespace DRARITEC.Purchasing
{
    /// <summary>
    /// Provides additional layer for retrieving current date.
    /// It gives the ability to retieve date via internet time providers or another ways if current system date is unreachable from the code.
    /// </summary>
    public interface ITimeProvider
    {
        /// <summary>
        /// Returns current UTC time.
        /// </summary>
        DateTime GetUtcNow();
    }
}
