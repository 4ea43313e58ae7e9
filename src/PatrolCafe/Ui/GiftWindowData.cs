/*
 * Input for a gift window: the girl the gift is tied to.
 */
using PatrolCafe.Cafe.Girls;

namespace PatrolCafe.Ui
{
    public class GiftWindowData : BaseWindowData
    {
        public GiftWindowData(Girls girl)
        {
            Girl = girl;
        }

        public Girls Girl { get; private set; }
    }
}
