/*
 * Controller for a window that exposes its model and view.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Ui
{
    public interface IWindowController : IController
    {
        IWindowModel WindowModel { get; }
        IWindowView WindowView { get; }
    }
}
