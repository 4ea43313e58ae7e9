/*
 * Possible table states. TableModel starts at Free, and only a Dirty table can be cleaned back to
 * Free.
 */
namespace PatrolCafe.Cafe.Tables
{
    public enum TableStates
    {
        Free,
        Occupied,
        Dirty,
        BeingCleaned,
        OnWayToClean
    }
}
