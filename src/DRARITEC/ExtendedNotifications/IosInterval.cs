/*
 * Calendar units are powers of two from 2 to 2048, with 1 left unused, so several units can be
 * combined with bitwise OR.
 */
namespace DRARITEC.ExtendedNotifications
{
    public enum IosInterval
    {
        None = 0,
    
        Era = 2,
        Year = 4,
        Month = 8,
        Day = 16,
        Hour = 32,
        Minute = 64,
        Second = 128,
        Week = 256,
        Weekday = 512,
        WeekdayOrdinal = 1024,
        Quarter = 2048,
    }
}
