using PatrolCafe.Cafe.Items;
using PatrolCafe.Quests.Rewards;

namespace PatrolCafe.Ui
{
    /// <summary>
    /// Carries no fields beyond those of BaseWindowData.
    /// </summary>
    public sealed class StandardWindowData : BaseWindowData
    {
    }
}
