/*
 * Input for a girl window: the girl to show and a GirlGiftModel for her.
 */
using PatrolCafe.Cafe.Girls;

namespace PatrolCafe.Ui
{
    public class GirlWindowData : BaseWindowData
    {
        public GirlWindowData(Girls girl, GirlGiftModel girlGiftModel)
        {
            Girl = girl;
            GirlGiftModel = girlGiftModel;
        }

        public Girls Girl { get; private set; }
        public GirlGiftModel GirlGiftModel { get; private set; }
    }
}
