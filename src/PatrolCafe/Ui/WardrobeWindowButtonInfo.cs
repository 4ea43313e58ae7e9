/*
 * Holds what the wardrobe buy button displays: the combined cloth status, the price and whether
 * money covers it, all replaced together by Update.
 */
namespace PatrolCafe.Ui
{
    public class WardrobeWindowButtonInfo
    {
        public WardrobeWindowButtonInfo()
        {
        }

        public ClothStatus Status { get; private set; }

        public int Cost { get; private set; }

        public bool HasEnoughMoney { get; private set; }

        public void Update(ClothStatus status, int cost, bool isEnough)
        {
            Status = status;
            Cost = cost;
            HasEnoughMoney = isEnough;
        }
    }
}
