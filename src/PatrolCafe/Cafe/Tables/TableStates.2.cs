/*
 * Table states; Free is 0, so a default-initialized value reads as Free.
 */
namespace PatrolCafe.Cafe.Tables
{
    public enum TableStates
    {
        Free,
        Occupied,
        Dirty
    }
}
