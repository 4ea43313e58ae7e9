/*
 * Signals opening at once: Open raises IsOpened, and DoLateUpdate clears it again.
 */
using DRARITEC.MVC;

namespace PatrolCafe.Ui
{
	public class ImmediateWindowOpener : IWindowOpener
	{
		public bool IsOpened { get; private set; }

		public void Open()
		{
			IsOpened = true;
		}

		public void DoUpdate()
		{
		}

		public void DoLateUpdate()
		{
			IsOpened = false;
		}
	}
}
