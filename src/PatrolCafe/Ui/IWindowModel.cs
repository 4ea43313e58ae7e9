/*
 * Window model with a settable state, a Close call and three flags on whether the back button or a
 * scene change may close it.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Ui 
{    public interface IWindowModel : IModel    {        bool CanBeClosedWithBack { get; }        bool IsClosingWithBackBlocked { get; }        bool CanBeClosedWithSceneChanging { get; }
       
        WindowStates State { get; set; }

        void Close();
    }
}
