/*
 * Controller contract with two parameterless update hooks, Update and LateUpdate.
 */
using UnityEngine.Assertions;

namespace DRARITEC.MVC
{
    public interface IController
    {
        void Update();
        void LateUpdate();
    }
}
