/*
 * Signals closing at once: Close raises IsClosed, and DoLateUpdate clears it again.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Ui
{
	public class ImmediateWindowCloser : IWindowCloser
	{
		public bool IsClosed { get; private set; }

		public void Close()
		{
			IsClosed = true;
		}

		public void DoUpdate()
		{
		}

		public void DoLateUpdate()
		{
			IsClosed = false;
		}
	}
}
