/*
 * Carries the order whose recipe progress the window shows.
 */
using PatrolCafe.Orders;

namespace PatrolCafe.Ui
{
	public class ProgressOrderWindowData : BaseWindowData
	{
		public IOrder Order;

		public ProgressOrderWindowData(IOrder order)
		{
			Order = order;
		}
	}
}
