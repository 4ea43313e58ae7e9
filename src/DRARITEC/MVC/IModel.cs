/*
 * Model contract with the same two parameterless hooks, Update and LateUpdate.
 */
using PatrolCafe.Orders;

namespace DRARITEC.MVC
{
    public interface IModel
    {
        void Update();
        void LateUpdate();
    }
}
