/*
 * Table content states; None is 0, the default value.
 */
namespace PatrolCafe.Cafe.Tables
{
    public enum TableContentStates
    {
        None,
        Created,
        Destroyed
    }
}
