/*
 * View part that opens a window and reports whether it is open.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Ui 
{    public interface IWindowOpener : IView    {        bool IsOpened { get; }

        void Open();
    }
}
