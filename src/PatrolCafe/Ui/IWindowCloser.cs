/*
 * View part that closes a window and reports whether it is closed.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Ui 
{    public interface IWindowCloser : IView    {        bool IsClosed { get; }

        void Close();
    }
}
