/*
 * Controller for one kitchen machine, exposing its type and its machine model.
 */
using DRARITEC.MVC;
using PatrolCafe.Kitchen;

namespace PatrolCafe.Machines
{
    public interface IMachineController : IController
    {
        MachineTypes MachineType { get; }
        IMachineModel MachineModel { get; }
    }
}
