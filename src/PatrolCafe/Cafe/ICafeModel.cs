/*
 * Environment model that also exposes an IOrder and a method to pause the order.
 */
using DRARITEC.MVC;
using PatrolCafe.Environment;
using PatrolCafe.Orders;

namespace PatrolCafe.Cafe
{
    public interface ICafeModel: IEnvironmentModel
    {
        IOrder Order { get; }

        void PauseOrder();
    }
}
