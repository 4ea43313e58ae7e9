/*
 * Standard window data adds nothing to the base window data.
 */
using PatrolCafe.Cafe.Items;

namespace PatrolCafe.Ui
{
    public sealed class StandardWindowData : BaseWindowData
    {
    }
}
