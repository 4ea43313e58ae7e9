/*
 * Carries the order whose cooking time the window shows.
 */
using PatrolCafe.Orders;

namespace PatrolCafe.Ui.OrderTimeWindow
{
	public class OrderTimeWindowData : BaseWindowData
	{
		public OrderTimeWindowData(IOrder order)
		{
			Order = order;
		}
		
		public IOrder Order { get; private set; }
	}
}
