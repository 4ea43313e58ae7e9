/*
 * Carries the girl the wardrobe window opens with.
 */
using PatrolCafe.Cafe.Girls;

namespace PatrolCafe.Ui
{
    public class WardrobeWindowData : BaseWindowData
    {
        public WardrobeWindowData(Girls girl)
        {
            Girl = girl;
        }

        public Girls Girl { get; private set; }
    }
}
