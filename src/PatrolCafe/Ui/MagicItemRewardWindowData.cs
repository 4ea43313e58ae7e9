/*
 * Input for the reward window: the item to show.
 */
using PatrolCafe.Cafe.Items;

namespace PatrolCafe.Ui
{
    public class MagicItemRewardWindowData : BaseWindowData
    {
        public MagicItemRewardWindowData(Items item)
        {
            Item = item;
        }

        public Items Item { get; private set; }
    }
}
