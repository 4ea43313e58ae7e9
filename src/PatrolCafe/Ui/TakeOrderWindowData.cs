/*
 * Window input carrying the order whose recipes the take-order window shows.
 */
using PatrolCafe.Orders;

namespace PatrolCafe.Ui
{
    public class TakeOrderWindowData : BaseWindowData
    {
        public TakeOrderWindowData(IOrder order)
        {
            Order = order;
        }

        public IOrder Order { get; private set; }
    }
}
