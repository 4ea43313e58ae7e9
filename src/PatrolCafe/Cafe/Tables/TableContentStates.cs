/*
 * Lifecycle of a table content group: waiting to be created, present on the table, or removed.
 */
namespace PatrolCafe.Cafe.Tables
{
    public enum TableContentStates
    {
        NeedCreate,
        Created,
        Destroyed
    }
}
