/*
 * Day states; NotActive is 0, so an unset value means not active.
 */
namespace PatrolCafe.Days
{
    public enum DayStates : int
    {
        NotActive,
        Starting,
        Started,
        InProgress,
        Rejected,
        Completed
    }
}
